using UnityEngine;

public class CryptographyKey
{
    public static string WebJson
    {
        get
        {
            string __temp = "WEB_JSON_KEY_PLACEHOLDER";
#if OUTERSPACE || DEVELOP_DEBUG
            return __temp;
#else
    		return null;
#endif
        }
    }

    public static string Data
    {
        get
        {
            string __temp = "DATA_KEY_PLACEHOLDER";
#if OUTERSPACE || DEVELOP_DEBUG
            return __temp;
#else
    		return null;
#endif
        }
    }

    public static string Patcket
    {
        get
        {
            string __temp = "PACKET_KEY_PLACEHOLDER";
#if OUTERSPACE || DEVELOP_DEBUG
            return __temp;
#else
    		return null;
#endif
        }
    }
}
