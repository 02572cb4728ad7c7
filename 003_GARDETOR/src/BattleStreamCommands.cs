/*
 * Define the commands a player's client sends over the stream socket during a fight. Each class
 * passes its command name to the StreamCommand constructor and carries its data as public fields.
 * Several commands carry no fields. The shots command batches many hits for one member, and the
 * FPS command reports ping and frame rate figures.
 */
using System.Collections.Generic;
using PrideRen.NetModule.StreamSocket;

// Commands a player sends during a fight.

public class HealStreamCommand : StreamCommand
{
    public int value;

    public HealStreamCommand() : base("heal")
    {
    }
}

public class FixArmorStreamCommand : StreamCommand
{
    public int value;

    public FixArmorStreamCommand() : base("fixArmor")
    {
    }
}

public class RemoveMemberStreamCommand : StreamCommand
{
    public int value;
    public int memberId;

    public RemoveMemberStreamCommand() : base("removeMember")
    {
    }
}

public class RespawnStreamCommand : StreamCommand
{
    public RespawnStreamCommand() : base("respawn")
    {
    }
}

public class RessurectStreamCommand : StreamCommand
{
    public RessurectStreamCommand() : base("ressurect")
    {
    }
}

public class LeaveFightStreamCommand : StreamCommand
{
    public LeaveFightStreamCommand() : base("leaveFight")
    {
    }
}

public class PresetWeaponsStreamCommand : StreamCommand
{
    public PresetWeaponsStreamCommand() : base("presetWeapons")
    {
    }
}

public class SceneLoadedStreamCommand : StreamCommand
{
    public SceneLoadedStreamCommand() : base("sceneLoaded")
    {
    }
}

public class PickUpDropCommand : StreamCommand
{
    public string dropId;

    public PickUpDropCommand() : base("pickUpDrop")
    {
    }
}

public class SelectWeaponSlotCommand : StreamCommand
{
    public int slotId;
    public bool empty;

    public SelectWeaponSlotCommand() : base("selectWeaponSlot")
    {
    }
}

public class SetPointStatusStreamCommand : StreamCommand
{
    public List<int> points;

    public SetPointStatusStreamCommand() : base("setPointStatus")
    {
    }
}

public class ShotsStreamCommandShot
{
    public int damage;
    public int targetId;
    public int weaponItemTplId;
    public int bodyPart;
    public int count;
    /// <summary>
    /// The position uses the stream's own serializable vector type.
    /// </summary>
    public StreamSerializationVector3 position;
}

public class ShotsStreamCommand : StreamCommand
{
    public int memberId;
    /// <summary>
    /// One command carries every shot in the list for the given memberId.
    /// </summary>
    public List<ShotsStreamCommandShot> shots;

    public ShotsStreamCommand() : base("shots")
    {
    }
}

public class SendFPSStreamCommandPing
{
    /// <summary>
    /// The current, minimum and maximum ping.
    /// </summary>
    public int cur;
    public int min;
    public int max;
}

public class SendFPSStreamCommandFPS
{
    public int cur;
    public int min;
    public int max;
    /// <summary>
    /// The frame rate cap is reported alongside the measured values.
    /// </summary>
    public int fpsLimit;
}

public class SendFPSStreamCommand : StreamCommand
{
    public SendFPSStreamCommandPing ping;
    public SendFPSStreamCommandFPS fps;

    public SendFPSStreamCommand() : base("sendFPS")
    {
    }
}
