namespace Battle_Royale
{
	public class UIDaily : BaseUI
	{
	}
}
