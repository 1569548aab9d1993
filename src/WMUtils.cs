/*
 * Static helpers used across the game: building dictionaries from alternating key and value
 * arguments, parsing XML text, angle and point rotation, time formatting, aspect-ratio checks
 * against app constants, string-list deduplication, enum listing and sizing an orthographic camera
 * from the stage height. None of them keep state between calls.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class WMUtils
{
    public static WMDictionary<string, object> paramsToStringObjectDictionary(params object[] pParams)
    {
        WMDictionary<string, object> tDict = new WMDictionary<string, object>();

        // Arguments alternate key, value; a trailing key with no value is dropped, e.g.
        // ("a",1,"b") gives {a:1}.
        for (int i = 0; i < pParams.Length; i += 2)
        {
            if (i < pParams.Length - 1)
            {
                tDict.Add(Convert.ToString(pParams[i]), pParams[i + 1]);
            }
        }

        return tDict;
    }
    public static WMDictionary<string, string> paramsToStringStringDictionary(params object[] pParams)
    {
        WMDictionary<string, string> tDict = new WMDictionary<string, string>();

        for (int i = 0; i < pParams.Length; i += 2)
        {
            if (i < pParams.Length - 1)
            {
                tDict.Add(Convert.ToString(pParams[i]), Convert.ToString(pParams[i + 1]));
            }
        }

        return tDict;
    }
    public static System.Xml.XmlDocument createXml(string pText)
    {
        System.Xml.XmlDocument tDom = new System.Xml.XmlDocument();
        // With no resolver set, LoadXml does not fetch external DTDs or entities.
        tDom.XmlResolver = null;

        if (pText.Length < 1)
        {
            Debug.Log("[WMUtils](createXml) No content in string");
            return null;
        }

        // Throws XmlException on malformed text; an empty string returns null before parsing.
        tDom.LoadXml(pText);
        return tDom;
    }
    public static void roatePointInGameSpace(WMPoint pPoint, float pX, float pY, float pZ, float pRot)
    {
        // Puts x and z into the point's x/y, rotates there, then maps back, so the rotation is in
        // the ground plane and y stays pY; with pRot 0 the point becomes (pX, pY, pZ).
        pPoint.to(pZ, pX, 0);
        pPoint.rotate(pRot);
        pPoint.to(pPoint.y, pY, pPoint.x);
    }
    public static float normalizeAngle(float pAngle)
    {
        // Brings the angle into [-180, 180] in 360 steps: 540 gives 180 and -190 gives 170.
        while (pAngle < -180)
        {
            pAngle += 360;
        }

        while (pAngle > 180)
        {
            pAngle -= 360;
        }

        return pAngle;
    }
    public static string convertFloatToTimeString(float pTime)
    {
        // 75.37 gives 1 minute, 15 seconds and a remainder of about 0.37, floored to 3 tenths,
        // formatted "01:15.03"; minutes are padded to two digits but not capped.
        int tMinutes        = Mathf.FloorToInt(pTime / 60);

        pTime               -= tMinutes * 60;

        int tSeconds        = Mathf.FloorToInt(pTime);

        pTime               -= tSeconds;

        int tDecimalized    = Mathf.FloorToInt(pTime * 10);

        string tString      = (tMinutes < 10 ? "0" : string.Empty) + tMinutes + ":"
                                + (tSeconds < 10 ? "0" : string.Empty) + tSeconds + "."
                                + (tDecimalized < 10 ? "0" : string.Empty) + tDecimalized;

        return tString;
    }

    public static bool isAspect4x3()
    {
        return ConstantsApp.ASPECT == ASPECT_RATIO.ASPECT_4X3;
    }
    public static bool isAspect3x2()
    {
        return ConstantsApp.ASPECT == ASPECT_RATIO.ASPECT_3X2;
    }
    public static bool isAspect16x9()
    {
        return ConstantsApp.ASPECT == ASPECT_RATIO.ASPECT_16X9;
    }

    public static bool isIPad()
    {
        bool isIpad = false;
        return isIpad;
    }

    public static bool isLowQualityDevice()
    {
        return false;
    }

    // rotates one point round another
    public static Vector3 rotateAroundPoint(Vector3 pPoint, Vector3 pPivot, Quaternion pAngle)
    {
        return pAngle * (pPoint - pPivot) + pPivot;
    }

    public static void DispatchMonoTween(string pId, string pActivation)
    {
        if (pId == string.Empty || pActivation == string.Empty)
        {
            return;
        }

    }

    /// <summary>
    /// Linear scan by string equality; returns false and leaves the list unchanged when the string
    /// is already there.
    /// </summary>
    public static bool addStringToArrayWithoutDuplicates(string pString, List<string> pArray)
    {
        foreach (string tString in pArray)
        {
            if (tString == pString)
            {
                return false;
            }
        }

        pArray.Add(pString);
        return true;
    }

    public static List<string> removeDuplicatesFromStringArray(List<string> pArray)
    {
        // Keeps the first occurrence of each string in its original order, with a quadratic number
        // of comparisons.
        List<string> tArray = new List<string>();

        foreach (string tString in pArray)
        {
            addStringToArrayWithoutDuplicates(tString, tArray);
        }

        return tArray;
    }

    public static T[] getEnumList<T>()
    {
        return System.Enum.GetValues(typeof(T)) as T[];
    }

    public static string[] getEnumNames<T>()
    {
        T[] tItems      = getEnumList<T>();
        string[] tNames = new string[tItems.Length];

        for (int i = 0; i < tNames.Length; ++i)
        {
            tNames[i] = tItems[i].ToString();
        }

        tItems = null;

        return tNames;
    }

    /*******************************************************
     * CAMERA NORMALIZATION
     *******************************************************/
    public static void normalizeCameraToSize(Camera pCamera, int pPixelsPerMeter = 100)
    {
        // Half the stage height in pixels, floored: a STAGE_HEIGHT of 7.5 with 100 pixels per
        // meter gives 375.
        pCamera.orthographicSize = Mathf.Floor((ConstantsApp.STAGE_HEIGHT / 2f) * pPixelsPerMeter);

        Debug.Log("NORMALIZING CAMERA: " + pCamera.gameObject.name + " : " + pCamera.orthographicSize);
    }
}
