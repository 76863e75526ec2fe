using System;
using System.Collections;
using UnityEngine;

namespace Battle_Royale
{
	/// <summary>
	/// A lobby scene around the character; its intro plays before a match starts.
	/// </summary>
	public class LobbyObjectEventController : MonoBehaviour
	{
		[SerializeField] private Animator animator;
		[SerializeField] private float introTime = 3f;
		private GameObject person;

		public void SetMain_Person(GameObject view)
		{
			person = view;
		}

		public void Init()
		{
			person.SetActive(true);
			animator.SetBool("Intro", false);
		}

		public void LobbyAnimatorAction(Action callback)
		{
			animator.SetBool("Intro", true);
			StartCoroutine(PlayIntro(callback));
		}

		private IEnumerator PlayIntro(Action callback)
		{
			yield return new WaitForSeconds(introTime);
			callback();
		}
	}
}
