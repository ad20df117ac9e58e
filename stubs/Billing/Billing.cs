// Stand-in for Ultimate Mobile / Android Native billing (Stan's Assets, asset store):
// UM_InAppPurchaseManager.Client connects at once and answers every purchase unpaid unless a
// test has called SetTestPurchasesPaid(true); consuming reports success.
using System;

public class UM_BillingConnectionResult
{
    public bool isSuccess;
    public string message = "";
}

public class UM_InAppProduct
{
    public string id = "";
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product = new UM_InAppProduct();
    /// <summary>0 when paid; 1 (user canceled, as Google Play answers) when not.</summary>
    public int ResponceCode;
}

public class BillingResult
{
    public BillingResult(int response, string message)
    {
        Response = response;
        Message = message ?? "";
    }

    public int Response { get; private set; }
    public string Message { get; private set; }
    public bool IsSuccess { get { return Response == 0; } }
}

public static class AndroidInAppPurchaseManager
{
    public static event Action<BillingResult> ActionProductConsumed;

    internal static void RaiseProductConsumed(BillingResult result)
    {
        Action<BillingResult> handler = ActionProductConsumed;
        if (handler != null) handler(result);
    }
}

public class UM_BillingClient
{
    bool m_connected;

    public event Action<UM_BillingConnectionResult> OnServiceConnected;
    public event Action<UM_PurchaseResult> OnPurchaseFinished;

    /// <summary>Connects and raises OnServiceConnected (success) at once.</summary>
    public void Connect()
    {
        m_connected = true;
        Action<UM_BillingConnectionResult> handler = OnServiceConnected;
        if (handler != null) handler(new UM_BillingConnectionResult { isSuccess = true, message = "Billing service connected" });
    }

    /// <summary>Raises OnPurchaseFinished: unpaid unless a test turned test purchases paid.</summary>
    public void Purchase(string productId)
    {
        bool paid = m_connected && UM_InAppPurchaseManager.TestPurchasesPaid;
        var result = new UM_PurchaseResult
        {
            isSuccess = paid,
            product = new UM_InAppProduct { id = productId ?? "" },
            ResponceCode = paid ? 0 : 1,
        };
        Action<UM_PurchaseResult> handler = OnPurchaseFinished;
        if (handler != null) handler(result);
    }

    /// <summary>Consumes the product and raises AndroidInAppPurchaseManager.ActionProductConsumed (success).</summary>
    public void Consume(string productId)
    {
        AndroidInAppPurchaseManager.RaiseProductConsumed(new BillingResult(0, "Consumed " + productId));
    }
}

public static class UM_InAppPurchaseManager
{
    static readonly UM_BillingClient s_client = new UM_BillingClient();

    public static UM_BillingClient Client { get { return s_client; } }

    internal static bool TestPurchasesPaid { get; private set; }

    /// <summary>For tests only: whether purchases are answered paid (default false).</summary>
    public static void SetTestPurchasesPaid(bool paid)
    {
        TestPurchasesPaid = paid;
    }
}
