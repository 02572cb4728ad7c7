/*
 * Arsenal interactive list whose only added behavior is handing its serialized wrapper prefab to
 * the generic base list.
 */
using UnityEngine;

public class ArsenalInteractiveList : InteractiveList<ArsenalInteractiveData>
{
    [SerializeField]
    private ArsenalInteractiveWrapperCommon _arsenalInteractiveWrapperPrefab;

    protected override InteractiveWrapperBase<ArsenalInteractiveData> GetWrapperPrefab()
    {
        return _arsenalInteractiveWrapperPrefab;
    }
}
