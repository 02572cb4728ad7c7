/*
 * Reports the device's network connection type by calling a static Java method through a class
 * handle the static constructor creates once, then maps the returned code to a short name.
 */
using UnityEngine;

public class ConnectionType
{
    public static int Get()
    {
        if (m_Helper == null) {
            // Returns -3 when the Java class could not be loaded.
            return -3;
        }

        return m_Helper.CallStatic<int>("getType");
    }

    public static string GetName()
    {
        switch (Get()) {
        case 0:
            return "wifi";
        case 1:
            return "cellular";
        // Maps -2, the -3 fallback and any unrecognised code to "other".
        case -2:
        default:
            return "other";
        }
    }

    static ConnectionType()
    {
        try {
            m_Helper = new AndroidJavaClass("com.talritec.connectiontypeplugin.ConnectionType");
        } catch (System.Exception e) {
            Debug.LogError("ConnectionType " + e);
        }
    }

    static AndroidJavaClass m_Helper = null;
}
