// Stand-in for the store side of the Windows Phone app that hosts the game: the app takes the
// game's purchases through WP_MGBinding.OnWPPay and answers WP_MGBinding. Billing is not rebuilt:
// every purchase is answered as canceled, on the frame after the one that asked for it (a click
// is handled in the frame the click runs).
using UnityEngine;

public class WindowsPhoneStore : MonoBehaviour
{
    private string m_productID;
    private int m_askedFrame;

    public void Pay(string productID)
    {
        Debug.Log("Windows Phone store: purchase of " + productID);
        m_productID = productID;
        m_askedFrame = Time.frameCount;
    }

    void Update()
    {
        if (m_productID != null && Time.frameCount > m_askedFrame + 1)
        {
            Debug.Log("Windows Phone store: purchase of " + m_productID + " canceled");
            m_productID = null;
            WP_MGBinding.GetInstance().OnPayCanceled();
        }
    }
}
