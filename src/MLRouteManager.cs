/// <summary>
/// Routes between the panels of the my-page scene.
/// </summary>
public class MLRouteManager
{
	/// <summary>
	/// Panel indexes of the my-page scene (MLMypagePanelManager order); NONE is the "stay" answer
	/// of MypageTopUtility.ExecMyPageTop. Indexes 5 and 6 are the login bonus panels.
	/// </summary>
	public enum SCENE
	{
		NONE = -1,
		MYPAGE = (int)MLMypagePanelManager.Panel_Kind.ControlRoom,
		FACILITIES = (int)MLMypagePanelManager.Panel_Kind.Facilities,
		MAIL_BOX = (int)MLMypagePanelManager.Panel_Kind.MailBox,
		PRESENT_BOX = (int)MLMypagePanelManager.Panel_Kind.PresentBox,
		WORLDMAP = 4,
		COMRADE = 7,
		HELPER = 8,
	}
}
