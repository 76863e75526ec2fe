// Stand-in for Photon PUN classic: one client that is its own master client and server. An RPC
// calls the [PunRPC] method of that name on the components of the view's object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon
{
    public class PunBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { AllBufferedViaServer }

public class PhotonView : UnityEngine.MonoBehaviour
{
    public int viewID, ownerId;

    /// <summary>
    /// Calls the matching methods locally and at once. The target is ignored here, so nothing is
    /// buffered or sent through a server as PUN's AllBufferedViaServer does.
    /// </summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        foreach (var c in GetComponents<UnityEngine.MonoBehaviour>())
        {
            var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == methodName && x.IsDefined(typeof(PunRPC)) && x.GetParameters().Length == parameters.Length);
            if (m != null) Engine.Guard(() => m.Invoke(c, parameters));
        }
    }
}

public class NetworkingPeer
{
    public void LocalCleanPhotonView(PhotonView view) { }
}

public static class PhotonNetwork
{
    static readonly HashSet<int> views = new HashSet<int>();
    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
    public static string roomName { get; private set; }
    public static bool inRoom => roomName != null;
    public static bool isMasterClient => inRoom;

    public static void CreateRoom(string name)
    {
        roomName = name;
        Debug.Log("Photon: joined room " + name + " as master client");
    }

    public static void LeaveRoom()
    {
        Debug.Log("Photon: left room " + roomName);
        roomName = null;
    }

    public static int AllocateSceneViewID()
    {
        int id = 1;
        while (!views.Add(id)) id++;
        return id;
    }

    public static void UnAllocateViewID(int viewID) => views.Remove(viewID);
}
