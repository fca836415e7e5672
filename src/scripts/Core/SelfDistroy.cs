using UnityEngine;

namespace Zalmera
{
public class SelfDistroy : MonoBehaviour {

	public bool StartCountDownFromSpawn;//automatically starts a countdown
	public float CountdownFrom = 10f;//delay in seconds

	void Start () 
	{
		if (StartCountDownFromSpawn)
		{
			//Use the delayed destroy
			CallTimedDestroy();
		}
	}

	public void CallTimedDestroy()
	{
		// A zero delay schedules nothing. Otherwise CancelDestroyMe can still stop the pending
		// destroy.
		if (CountdownFrom != 0)
			Invoke("DestroyMe", CountdownFrom);

	}

	void DestroyMe()
	{
		Destroy(gameObject);
	}

	public void CancelDestroyMe()
	{
		// The string must match the method name used in Invoke.
		CancelInvoke("DestroyMe");
	}

}
}
