using System;
using UnityEngine;
using UnityEngine.UI;

namespace Battle_Royale
{
	/// <summary>
	/// A question with yes and no; each button hides the box and runs its callback once.
	/// </summary>
	public class UIMessageBox : BaseUI
	{
		[SerializeField] private Text caption;
		[SerializeField] private Text message;
		[SerializeField] private ButtonAdvanced btnYes;
		[SerializeField] private ButtonAdvanced btnNo;
		private Action yesCB;
		private Action noCB;

		protected override void OnSpawn()
		{
			btnYes.OnClick += b => Answer(yesCB);
			btnNo.OnClick += b => Answer(noCB);
			Deactivate();
		}

		public void ShowQuestion(string caption, string message, Action yesCallback, Action noCallback)
		{
			this.caption.text = caption;
			this.message.text = message;
			yesCB = yesCallback;
			noCB = noCallback;
			Activate();
		}

		private void Answer(Action action)
		{
			Deactivate();
			yesCB = null;
			noCB = null;
			if (action != null)
				action();
		}
	}
}
