// Stand-in for the game server front: the server time is this machine's clock; a receipt passes only with a token the billing stand-in issued for that product.
using System;

public class SMWWW
{
    private static SMWWW m_instance = null;

    public static SMWWW instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SMWWW();
            }
            return m_instance;
        }
    }

    public DateTime GetServerTime()
    {
        return DateTime.Now;
    }

    public void SendReceipt(string productId, string token, Action<bool, object> callback)
    {
        callback(BillingManager.IsIssued(productId, token), null);
    }
}
