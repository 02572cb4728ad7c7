/*
 * Holds a skill entry's id, title, postfix, flags, range-keyed texts and a JsMethod formula.
 */
using System.Collections.Generic;
using PrideRen.AmfModule.NewJsTree;

public class InterfaceSkillJSTree
{
    public int id;
    public string title;
    public string postfix;
    public bool invertLogic;
    public bool isCompared;
    public Dictionary<float, string> rangeLocalization;
    public bool dontShowProgressBar;
    public JsMethod formula;
}
