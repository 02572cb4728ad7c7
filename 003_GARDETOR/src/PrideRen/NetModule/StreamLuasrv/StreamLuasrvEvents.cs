using System;
using PrideRen.EventModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace PrideRen.NetModule.StreamLuasrv
{
    /// <summary>
    /// The game server took the enter command.
    /// </summary>
    public class StreamLuasrvConnected : CompositeEvent
    {
    }

    /// <summary>
    /// The connection or the enter failed, or an open connection broke.
    /// </summary>
    public class StreamLuasrvError : CompositeEvent<Exception>
    {
    }

    /// <summary>
    /// A message the game server sent without being asked (no pending seq), with its "cmd".
    /// </summary>
    public class StreamLuasrvMessage : CompositeEvent<TreeNode>
    {
    }
}
