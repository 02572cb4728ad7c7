/*
 * Defines the payloads of three stream commands, each passing its command name to StreamCommand:
 * tInstObjects and tDeleteObjects carry lists of records keyed by a byte objectId and an ownerId,
 * while streamInstance uses int ids and a prefab name string. Each answer class wraps a list of
 * the same records, or for streamInstance a whole command, in its own field.
 */
using System.Collections.Generic;
using PrideRen.NetModule.StreamSocket;

// Creating and deleting synchronised objects on the battle transport.

public class StreamSerializationVector3
{
    public float x;
    public float y;
    public float z;
}

public class StreamSerializationQuaternion
{
    public float x;
    public float y;
    public float z;
    public float w;
}

public class TInstObjectsStreamCommandData
{
    /// <summary>
    /// A byte holds only 0 to 255, unlike the int objectId of StreamInstanceCommandData.
    /// </summary>
    public byte objectId;
    public int ownerId;
    public StreamSerializationVector3 position;
    public StreamSerializationQuaternion rotation;
    public List<double> userData;
    /// <summary>
    /// Also a byte, whereas StreamInstanceCommandData names its prefab by a string.
    /// </summary>
    public byte prefab;
}

public class TInstObjectsStreamCommand : StreamCommand
{
    public List<TInstObjectsStreamCommandData> objects;

    public TInstObjectsStreamCommand() : base("tInstObjects")
    {
    }
}

public class TInstObjectsStreamAnswer
{
    public List<TInstObjectsStreamCommandData> streamInst;
}

public class TDeleteObjectsStreamCommandData
{
    public byte objectId;
    public int ownerId;
}

public class TDeleteObjectsStreamCommand : StreamCommand
{
    public List<TDeleteObjectsStreamCommandData> objects;

    public TDeleteObjectsStreamCommand() : base("tDeleteObjects")
    {
    }
}

public class TDeleteObjectsStreamAnswer
{
    public List<TDeleteObjectsStreamCommandData> streamDelete;
}

public class StreamInstanceCommandData
{
    public int objectId;
    public int ownerId;
    public string prefab;
    public StreamSerializationVector3 position;
    public StreamSerializationQuaternion rotation;
}

public class StreamInstanceCommand : StreamCommand
{
    public List<StreamInstanceCommandData> data;

    public StreamInstanceCommand() : base("streamInstance")
    {
    }
}

public class StreamInstanceAnswer
{
    public StreamInstanceCommand streamInstance;
}
