using UnityEngine;

namespace Battle_Royale
{
	/// <summary>
	/// The lobby character: its body shows the skin's material and its emodji the emodji's.
	/// </summary>
	public class CharSkin : BaseObj
	{
		[SerializeField] private Animator animator;
		[SerializeField] private GameObject view;
		[SerializeField] private MeshRenderer body;
		[SerializeField] private MeshRenderer emodji;

		public Animator Animator => animator;

		public GameObject View => view;

		public void SetSkin(SkinData skin)
		{
			body.material = skin.material;
		}

		public void SetEmodji(EmodjiData data)
		{
			emodji.material = data.material;
			animator.SetInteger("Emodji", data.id);
			animator.SetTrigger("Play_Emodji");
		}

		public void Despawn()
		{
			Boot.Despawn(gameObject);
		}
	}
}
