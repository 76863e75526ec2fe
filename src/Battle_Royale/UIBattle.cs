/*
 * Battle HUD whose setters each show or hide one child object independently of the others, with
 * the radio button exposed for handlers attached elsewhere.
 */
using UnityEngine;

namespace Battle_Royale
{
	public class UIBattle : BaseUI
	{
		[SerializeField] private ButtonAdvanced btnRadio;
		[SerializeField] private GameObject sniper;
		[SerializeField] private GameObject battle;
		[SerializeField] private GameObject parachute;
		[SerializeField] private GameObject car;
		[SerializeField] private GameObject emodji;
		[SerializeField] private GameObject reticle;

		/// <summary>
		/// This panel attaches no handler of its own to the radio button.
		/// </summary>
		public ButtonAdvanced BtnRadio => btnRadio;

		public void SetModeSniper(bool value)
		{
			sniper.SetActive(value);
		}

		public void SetBattle(bool value)
		{
			battle.SetActive(value);
		}

		public void SetParachute(bool value)
		{
			parachute.SetActive(value);
		}

		public void SetCar(bool value)
		{
			car.SetActive(value);
		}

		public void SetEmodji(bool value)
		{
			emodji.SetActive(value);
		}

		public void ShowReticle(bool value)
		{
			reticle.SetActive(value);
		}
	}
}
