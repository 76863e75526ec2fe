// Stand-in for CodeStage's Anti-Cheat Toolkit: ObscuredInt and ObscuredBool keep their value
// encrypted in memory with a key of their own, and convert to and from the plain type.
using System;

namespace CodeStage.AntiCheat.Common
{
    // Holds the namespace that UIUpgradeWeapons imports; nothing in it is called.
    internal static class Placeholder { }
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        static readonly Random keys = new Random();
        int hidden, key;

        public ObscuredInt(int value)
        {
            key = keys.Next(1, int.MaxValue);
            hidden = value ^ key;
        }

        public int GetDecrypted() => hidden ^ key;
        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
        public static implicit operator int(ObscuredInt value) => value.GetDecrypted();
        public override string ToString() => GetDecrypted().ToString();
    }

    [Serializable]
    public struct ObscuredBool
    {
        ObscuredInt hidden;
        public ObscuredBool(bool value) { hidden = value ? 1 : 0; }
        public static implicit operator ObscuredBool(bool value) => new ObscuredBool(value);
        public static implicit operator bool(ObscuredBool value) => value.hidden.GetDecrypted() != 0;
        public override string ToString() => ((bool)this).ToString();
    }
}
