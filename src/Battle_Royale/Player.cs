/*
 * Wraps the self character and whether the view is first person; that flag starts false.
 */
namespace Battle_Royale
{
	public class Player
	{
		public Character Character { get; private set; }

		public bool IsFirstPersonMode { get; private set; }

		public Player(Character character)
		{
			Character = character;
		}

		public void SetFirstPerson()
		{
			SetPerson(true);
		}

		public void SetPerson(bool firstPerson)
		{
			IsFirstPersonMode = firstPerson;
		}
	}
}
