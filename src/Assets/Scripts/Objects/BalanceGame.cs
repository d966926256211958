using UnityEngine;

public class BalanceGame : MonoBehaviour {
	public float _rentTimeLine;	// время до оплаты железнодорожной ренты
	/// <summary>
	/// Min and max of the random wait before the train moves again.
	/// </summary>
	public float _rentMinRndTimeToMove;
	public float _rentMaxRndTimeToMove;

	/// <summary>
	/// Bounds of the random wait between bizon appearances, in seconds.
	/// </summary>
	public float _timerToShowBizonFrom;	//период от до в котором будет показываться бизон
	public float _timerToShowBizonTo;

}
