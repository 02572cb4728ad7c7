/*
 * A plain data record of one sale bundle, whose visibility is held as a JsMethod value rather than
 * as a flag.
 */
using System.Collections.Generic;
using PrideRen.AmfModule.NewJsTree;

namespace GARDETOR.Profile.SaleBundles
{
    public class SaleBundles
    {
        public int id;
        public string title;
        public int dailyLimit;
        public bool canDisable;
        public List<int> bankPositions;
        public JsMethod visibleCondition;
    }
}
