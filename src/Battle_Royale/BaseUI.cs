namespace Battle_Royale
{
	/// <summary>
	/// A UI panel: Boot.Create runs OnSpawn once, and OnShow runs each time the hidden panel is shown.
	/// </summary>
	public class BaseUI : BaseObj
	{
		internal void Spawn()
		{
			OnSpawn();
		}

		protected virtual void OnSpawn()
		{
		}

		protected virtual void OnShow()
		{
		}

		public void SetEnabled(bool value)
		{
			if (value == gameObject.activeSelf)
				return;
			gameObject.SetActive(value);
			if (value)
				OnShow();
		}

		public void Activate()
		{
			SetEnabled(true);
		}

		public void Deactivate()
		{
			SetEnabled(false);
		}

		public void Close()
		{
			Deactivate();
		}
	}
}
