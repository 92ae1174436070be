/*
 * Runs one UnityEngine.WWW request at a time and turns it into callbacks by polling from onUpdate,
 * which the owner must call every frame with that frame's delta time. Starting a request replaces
 * any previous one. A request ends on a 10-second timeout, on an error, or on completion. Exactly
 * one callback fires, and then all references are cleared.
 */
using UnityEngine;

public class MyHttpsHelper{
	private WWW www;
	private float timePass;
	private bool isProcess;
	/// <summary>
	/// Starts true, goes false when a request starts, and becomes true again only on success.
	/// </summary>
	private bool isWWWOK = true;
	
	public bool isRun{
		get{return isProcess;}
		set{isProcess = value;}
	}
	
	public bool isWWW{
		get{return isWWWOK;}
		set{isWWWOK = value;}
	}

	/// <summary>True once the request has ended, answered or not (and before any request).</summary>
	public bool isDone{
		get{return !isProcess;}
	}
	
	private WWWCallBackOK dCallBackOK;
	private WWWCallBackError dCallBackError;
	private MonoBehaviour ownerScript;
	
	public delegate void WWWCallBackOK(string result, MonoBehaviour ownerScript);

	public delegate void WWWCallBackError(string error, MonoBehaviour ownerScript);
	
	public void WWW(string href, WWWCallBackOK _dCallBackOK, WWWCallBackError _dCallBackError){
		WWW(href, null,null, _dCallBackOK, _dCallBackError);
	}
	
	public void WWW(string href, MonoBehaviour _ownerScript, WWWCallBackOK _dCallBackOK, WWWCallBackError _dCallBackError){
		WWW(href, null, _ownerScript, _dCallBackOK, _dCallBackError);
	}
	
	public void WWW(string href,WWWForm form,WWWCallBackOK _dCallBackOK, WWWCallBackError _dCallBackError){
		WWW(href,form,null,_dCallBackOK, _dCallBackError);
	}
	
	/// <summary>
	/// A non-null form makes Unity send the request as a POST carrying the form data.
	/// </summary>
	public void WWW(string href,WWWForm _form,MonoBehaviour _ownerScript,WWWCallBackOK _dCallBackOK, WWWCallBackError _dCallBackError){
		ownerScript = _ownerScript;
		dCallBackOK = _dCallBackOK;
		dCallBackError = _dCallBackError;

		if (_form != null) {
			www = new UnityEngine.WWW (href, _form);
		} else {
			www = new UnityEngine.WWW (href);
		}

		isProcess = true;
		isWWWOK = false;
		timePass = 0;

	}
	
	public void onUpdate(float dt){
		if (isProcess) {
			timePass += dt;

			// The timeout is checked first, so a response that arrives after 10 seconds still
			// reports error "0".
			if (this.timePass >= 10)
            {
                isProcess = false;
              

                if (dCallBackError != null)
                {
                    dCallBackError("0", ownerScript);
                }
            }
			else if(www != null && www.error != null){
				isProcess = false;
                if (dCallBackError != null)
                {
                    dCallBackError(www.error, ownerScript);
                }
			}
			else if(www != null && www.isDone){
				if(dCallBackOK != null){
					dCallBackOK(www.text, ownerScript);

				}
				isWWWOK = true;
				isProcess = false;
           
			}
			// Clearing the callbacks ensures each one fires at most once per request.
			if(!isProcess){
				www = null;
				dCallBackError = null;
				dCallBackOK = null;
				ownerScript = null;
			}
		}
	}
}
