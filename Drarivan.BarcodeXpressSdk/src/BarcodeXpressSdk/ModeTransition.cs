using System;

namespace Drarivan.BarcodeXpressSdk
{

	/// <summary>
	/// Mode Transition structure
	/// </summary>
	
	public class ModeTransition
	{
	public Int32 Index;							///<summary>Internal variable for findout use only.  Do NOT use.</summary>
    public ModeTransitionType ModeType;		///<summary>Information about type of mode transitioned into.</summary>	

    ///<summary>Default Constructor</summary>                    
    public ModeTransition()
		{
		}
	}
}
