/*
 * Account transfer modal that sends the entered code and password, with the device id, and closes
 * holding a result code read through Return. Cancel gives -1, and empty fields or a nonzero server
 * error code give 486. Success gives 485 after clearing player prefs and saved files and storing
 * the returned player id.
 */
using UnityEngine;

public class ModalTakeOverNgui : UIModalPassingData<int>
{
	//-----------------------------------------------.
	public UIModal myModal;
	public UILabel codeLabel;
	public UILabel passLabel;
	private int acceptCode;
	
	private readonly int CANSEL_CODE = -1;
	
	NReq_base_finalize_transition nReq_base_finalize_transition;
	
	//-----------------------------------------------.
	public ModalTakeOverNgui Args(int value)
	{
		// The value is ignored; both inputs are cleared for a fresh entry.
		codeLabel.text = string.Empty;
		passLabel.text = string.Empty;
		return this;
	}
	
	//-----------------------------------------------.
	public override int Return() { return acceptCode; }
	
	//-----------------------------------------------.
	public void OnClickCancel()
	{
		acceptCode = CANSEL_CODE;
		myModal.Close();
	}
	
	//-----------------------------------------------.
	public void OnClickOK() 
	{
		//	空入力されてたら.
		string code = AppUtility.GetRemoveBBCodeText(codeLabel.text);
		string pass = AppUtility.GetRemoveBBCodeText(passLabel.text);
		if(string.IsNullOrEmpty(code) || string.IsNullOrEmpty(pass))
		{
			acceptCode = 486;
			myModal.Close();
			return;
		}
		
		
		// The request object is created on first use and reused on later taps.
		if(nReq_base_finalize_transition == null ) { nReq_base_finalize_transition = new NReq_base_finalize_transition(); }
		
		string id = Global.param.GetDeviceId();
		
		
		MLLoading.Show( false );
		InteractionBlocker.Start();
		nReq_base_finalize_transition.start(Global.param.GetDeviceId(), code, pass, (NReq_base_finalize_transition.ResponseData e)=>
		                                    {
			
			MLLoading.Hide( false );
			InteractionBlocker.End();
			
			//	ユーザーはいなかった！.
			if(!e.header.error_code.Equals(0))
			{
				acceptCode = 486;
			}else if(ErrorCheck.ResponceErrorCheck( e.header , true ) == false)
			{
				//	成功！.
				//	引き継ぎ完了.
				acceptCode = 485;
				
				//	ユーザー情報を真っ白にして設定しなおす.
				PlayerPrefs.DeleteAll();
				LocalFileManager.DeleteAllSavedFileWithOutDeviceId();
				Global.param.SavePlayerId( e.user.player_id );
				
				
			}
			
			
			
			// Closes on every response.
			myModal.Close();
		});
	}
}
