using System;
using System.Collections;
using UnityEngine;

namespace Battle_Royale
{
	/// <summary>
	/// Shown while it waits: tries the condition every nextTryTime seconds, then hides and runs
	/// succesAction.
	/// </summary>
	public class UIOperationLoader : BaseUI
	{
		public class UIOperationLoaderSettings
		{
			public Func<bool> nextTryActionCondition;
			public Action succesAction;
			public float nextTryTime;
		}

		protected override void OnSpawn()
		{
			Deactivate();
		}

		public void StartTrier(UIOperationLoaderSettings settings)
		{
			Activate();
			StartCoroutine(Try(settings));
		}

		private IEnumerator Try(UIOperationLoaderSettings settings)
		{
			while (!settings.nextTryActionCondition())
				yield return new WaitForSeconds(settings.nextTryTime);
			Deactivate();
			settings.succesAction();
		}
	}
}
