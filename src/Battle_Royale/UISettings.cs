namespace Battle_Royale
{
	public class UISettings : BaseUI
	{
	}
}
