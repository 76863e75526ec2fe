namespace Battle_Royale
{
	public class UIShopTab : BaseUI
	{
	}
}
