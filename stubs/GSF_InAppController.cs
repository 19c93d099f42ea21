// Stand-in for the in-app billing controller: every purchase answers unpaid and grants nothing.
public class GSF_InAppController
{
	public static GSF_InAppController Instance { get; } = new GSF_InAppController();

	public void BuyInAppProduct(int productIndex)
	{
		UnityEngine.Debug.Log("Billing: product " + productIndex + " not paid, nothing granted");
	}
}
