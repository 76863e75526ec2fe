/*
 * Exposes the three mode buttons; this panel attaches no handlers, so whoever opens it reacts to
 * their clicks.
 */
using UnityEngine;

namespace Battle_Royale
{
	public class UIGameModes : BaseUI
	{
		[SerializeField] private ButtonAdvanced btnBattleGround;
		[SerializeField] private ButtonAdvanced btnSquad;
		[SerializeField] private ButtonAdvanced btnZombies;

		public ButtonAdvanced BtnBattleGround => btnBattleGround;
		public ButtonAdvanced BtnSquad => btnSquad;
		public ButtonAdvanced BtnZombies => btnZombies;
	}
}
