// Stand-in for UFPS's vp_Utility helpers (the one called here).
using UnityEngine;

public static class vp_Utility
{
    public static bool IsActive(GameObject obj)
    {
        return obj.activeInHierarchy;
    }
}
