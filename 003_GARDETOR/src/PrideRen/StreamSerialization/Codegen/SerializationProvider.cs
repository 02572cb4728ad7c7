/*
 * Supplies the lookup table that pairs each serializable message or data type with the
 * IStreamSerializer instance that writes and reads it. The static constructor hooks
 * GetStreamSerializableTypes onto Serialization.SetSerializedTypes, so the table reaches
 * Serialization only after something first touches this class and the runtime runs that
 * constructor. Each call to the handler builds a new dictionary holding new serializer instances.
 * The serializers keep their working buffer in thread-static fields, so fresh instances still
 * share that per-thread state. Dictionary keys match by Type equality, so a derived type gets no
 * serializer unless it has its own entry.
 */
using System;
using System.Collections.Generic;
using PrideRen.StreamSerialization;

namespace PrideRen.StreamSerialization.Codegen
{
    /// <summary>
    /// Holds no instance state; its only job is to register the type table below, which happens as
    /// a side effect of its static constructor.
    /// </summary>
    public class SerializationProvider
    {
        /// <summary>
        /// The runtime runs this once, before the first access to a static member of this class or
        /// the first instance is created. If neither ever happens, the table is never registered.
        /// </summary>
        static SerializationProvider()
        {
            // Subscribes with += rather than assigning, so any other handlers already attached to
            // SetSerializedTypes stay attached.
            Serialization.SetSerializedTypes += GetStreamSerializableTypes;
        }

        
        /// <summary>
        /// Returns a new dictionary on every call, so one caller can change its copy without
        /// affecting another's, and serializer instances are not reused between calls. Because it
        /// is public and static, it can also be called directly without going through the event.
        /// </summary>
        public static Dictionary<Type, IStreamSerializer> GetStreamSerializableTypes()
        {
            // Collection-initializer entries are added in order with Dictionary.Add, so a repeated
            // type key would throw ArgumentException the first time this runs. Classes that share
            // a simple name across namespaces, such as EnterStreamCommand and PingStreamCommand
            // under StreamTransport and StreamLuasrv, are written fully qualified and mapped to
            // different serializer classes. A type missing from this list gets no serializer from
            // this table. A new message class therefore needs both its serializer class and an
            // entry here, keyed by its exact runtime type, because the serializers' own GetType
            // checks also match exactly.
            return new Dictionary<Type, IStreamSerializer>
            {
                {typeof(PrideRen.NetModule.StreamTransport.EnterStreamCommand), new PrideRen.StreamSerialization.Codegen.EnterStreamCommandStreamSerializer()}, 
                {typeof(PrideRen.NetModule.StreamTransport.PingStreamCommand), new PrideRen.StreamSerialization.Codegen.PingStreamCommandStreamSerializer()}, 
                {typeof(PrideRen.NetModule.StreamLuasrv.EnterStreamCommand), new PrideRen.StreamSerialization.Codegen.EnterStreamCommandStreamSerializer1()}, 
                {typeof(PrideRen.NetModule.StreamLuasrv.PingStreamCommand), new PrideRen.StreamSerialization.Codegen.PingStreamCommandStreamSerializer1()}, 
                {typeof(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode), new PrideRen.StreamSerialization.Codegen.TreeNodeStreamSerializer()}, 
                {typeof(MapModeRateData), new MapModeRateDataStreamSerializer()}, 
                {typeof(ClearPerksLuasrvCommand), new ClearPerksLuasrvCommandStreamSerializer()}, 
                {typeof(ClanGetListLuasrvCommand), new ClanGetListLuasrvCommandStreamSerializer()}, 
                {typeof(ClanInviteLuasrvCommand), new ClanInviteLuasrvCommandStreamSerializer()}, 
                {typeof(ClanRemoveMemberLuasrvCommand), new ClanRemoveMemberLuasrvCommandStreamSerializer()}, 
                {typeof(ClanResolveInviteLuasrvCommand), new ClanResolveInviteLuasrvCommandStreamSerializer()}, 
                {typeof(ClanResolveJoinRequestLuasrvCommand), new ClanResolveJoinRequestLuasrvCommandStreamSerializer()}, 
                {typeof(ClansSendJoinRequestLuasrvCommand), new ClansSendJoinRequestLuasrvCommandStreamSerializer()}, 
                {typeof(ClanSetSettingsLuasrvCommand), new ClanSetSettingsLuasrvCommandStreamSerializer()}, 
                {typeof(DataStreamLuasrvCommand), new DataStreamLuasrvCommandStreamSerializer()}, 
                {typeof(DeleteFriendLuasrvCommand), new DeleteFriendLuasrvCommandStreamSerializer()}, 
                {typeof(FightCreatedLuasrvCommand), new FightCreatedLuasrvCommandStreamSerializer()}, 
                {typeof(FinishTaskLuasrvCommand), new FinishTaskLuasrvCommandStreamSerializer()}, 
                {typeof(GetFightResultLuasrvCommand), new GetFightResultLuasrvCommandStreamSerializer()}, 
                {typeof(GetLeagueInfoLuasrvCommand), new GetLeagueInfoLuasrvCommandStreamSerializer()}, 
                {typeof(GetMMinfoLuasrvCommand), new GetMMinfoLuasrvCommandStreamSerializer()}, 
                {typeof(GetRatingListCommand), new GetRatingListCommandStreamSerializer()}, 
                {typeof(GetUserMiniDataLuasrvCommand), new GetUserMiniDataLuasrvCommandStreamSerializer()}, 
                {typeof(GetUserPubDataLuasrvCommand), new GetUserPubDataLuasrvCommandStreamSerializer()}, 
                {typeof(JoinMatchMakerLuasrvCommand), new JoinMatchMakerLuasrvCommandStreamSerializer()}, 
                {typeof(JoinQueueLuasrvCommand), new JoinQueueLuasrvCommandStreamSerializer()}, 
                {typeof(LeaveQueueLuasrvCommand), new LeaveQueueLuasrvCommandStreamSerializer()}, 
                {typeof(ManualPingLuasrvCommand), new ManualPingLuasrvCommandStreamSerializer()}, 
                {typeof(MuteLuasrvCommand), new MuteLuasrvCommandStreamSerializer()}, 
                {typeof(PartyAssignLeaderLuasrvCommand), new PartyAssignLeaderLuasrvCommandStreamSerializer()}, 
                {typeof(PartyInviteAcceptLuasrvCommand), new PartyInviteAcceptLuasrvCommandStreamSerializer()}, 
                {typeof(PartyInviteLuasrvCommand), new PartyInviteLuasrvCommandStreamSerializer()}, 
                {typeof(PartyRemoveMemberLuasrvCommand), new PartyRemoveMemberLuasrvCommandStreamSerializer()}, 
                {typeof(ReplaceItemLuasrvCommand), new ReplaceItemLuasrvCommandStreamSerializer()}, 
                {typeof(ResolveIosPlayerIdLuasrvCommand), new ResolveIosPlayerIdLuasrvCommandStreamSerializer()}, 
                {typeof(RollLuasrvCommand), new RollLuasrvCommandStreamSerializer()}, 
                {typeof(SceneLoadedLuasrvCommand), new SceneLoadedLuasrvCommandStreamSerializer()}, 
                {typeof(SelectCountryLuasrvCommand), new SelectCountryLuasrvCommandStreamSerializer()}, 
                {typeof(SelectSupplyItemLuasrvCommand), new SelectSupplyItemLuasrvCommandStreamSerializer()}, 
                {typeof(SelectWeaponSlotLuasrvCommand), new SelectWeaponSlotLuasrvCommandStreamSerializer()}, 
                {typeof(SendChatMessageLuasrvCommand), new SendChatMessageLuasrvCommandStreamSerializer()}, 
                {typeof(SendFriendInviteLuasrvCommand), new SendFriendInviteLuasrvCommandStreamSerializer()}, 
                {typeof(SetIosPlayerIdLuasrvCommand), new SetIosPlayerIdLuasrvCommandStreamSerializer()}, 
                {typeof(SetSocialIdLuasrvCommand), new SetSocialIdLuasrvCommandStreamSerializer()}, 
                {typeof(SkinItemLuasrvCommand), new SkinItemLuasrvCommandStreamSerializer()}, 
                {typeof(SkipQuestLuasrvCommand), new SkipQuestLuasrvCommandStreamSerializer()}, 
                {typeof(SpectateLuasrvCommand), new SpectateLuasrvCommandStreamSerializer()}, 
                {typeof(StartFightLuasrvCommand), new StartFightLuasrvCommandStreamSerializer()}, 
                {typeof(FightMember), new FightMemberStreamSerializer()}, 
                {typeof(StoreBuyItemLuasrvCommand), new StoreBuyItemLuasrvCommandStreamSerializer()}, 
                {typeof(StoreCustomDataLuasrvCommand), new StoreCustomDataLuasrvCommandStreamSerializer()}, 
                {typeof(PrideRen.NetModule.StreamTransport.StubCommand), new PrideRen.StreamSerialization.Codegen.StubCommandStreamSerializer()}, 
                {typeof(PrideRen.NetModule.StreamTransport.StreamActionAnswer), new PrideRen.StreamSerialization.Codegen.StreamActionAnswerStreamSerializer()}, 
                {typeof(PrideRen.NetModule.StreamTransport.TActionStreamCommand), new PrideRen.StreamSerialization.Codegen.TActionStreamCommandStreamSerializer()}, 
                {typeof(TDeleteObjectsStreamAnswer), new TDeleteObjectsStreamAnswerStreamSerializer()}, 
                {typeof(TDeleteObjectsStreamCommandData), new TDeleteObjectsStreamCommandDataStreamSerializer()}, 
                {typeof(TInstObjectsStreamAnswer), new TInstObjectsStreamAnswerStreamSerializer()}, 
                {typeof(TInstObjectsStreamCommandData), new TInstObjectsStreamCommandDataStreamSerializer()}, 
                {typeof(StreamSerializationVector3), new StreamSerializationVector3StreamSerializer()}, 
                {typeof(StreamSerializationQuaternion), new StreamSerializationQuaternionStreamSerializer()}, 
                {typeof(FixArmorStreamCommand), new FixArmorStreamCommandStreamSerializer()}, 
                {typeof(HealStreamCommand), new HealStreamCommandStreamSerializer()}, 
                {typeof(LeaveFightStreamCommand), new LeaveFightStreamCommandStreamSerializer()}, 
                {typeof(PickUpDropCommand), new PickUpDropCommandStreamSerializer()}, 
                {typeof(PresetWeaponsStreamCommand), new PresetWeaponsStreamCommandStreamSerializer()}, 
                {typeof(RemoveMemberStreamCommand), new RemoveMemberStreamCommandStreamSerializer()}, 
                {typeof(RespawnStreamCommand), new RespawnStreamCommandStreamSerializer()}, 
                {typeof(RessurectStreamCommand), new RessurectStreamCommandStreamSerializer()}, 
                {typeof(SceneLoadedStreamCommand), new SceneLoadedStreamCommandStreamSerializer()}, 
                {typeof(PrideRen.NetModule.StreamTransport.Commands.gameplay.SelectSupplyItemStreamCommand), new PrideRen.StreamSerialization.Codegen.SelectSupplyItemStreamCommandStreamSerializer()}, 
                {typeof(SelectWeaponSlotCommand), new SelectWeaponSlotCommandStreamSerializer()}, 
                {typeof(SendFPSStreamCommandFPS), new SendFPSStreamCommandFPSStreamSerializer()}, 
                {typeof(SendFPSStreamCommandPing), new SendFPSStreamCommandPingStreamSerializer()}, 
                {typeof(SendFPSStreamCommand), new SendFPSStreamCommandStreamSerializer()}, 
                {typeof(SetPointStatusStreamCommand), new SetPointStatusStreamCommandStreamSerializer()}, 
                {typeof(ShotsStreamCommandShot), new ShotsStreamCommandShotStreamSerializer()}, 
                {typeof(ShotsStreamCommand), new ShotsStreamCommandStreamSerializer()}, 
                {typeof(StreamInstanceCommandData), new StreamInstanceCommandDataStreamSerializer()}, 
                {typeof(StreamInstanceAnswer), new StreamInstanceAnswerStreamSerializer()}, 
                {typeof(StreamInstanceCommand), new StreamInstanceCommandStreamSerializer()}, 
                {typeof(TDeleteObjectsStreamCommand), new TDeleteObjectsStreamCommandStreamSerializer()}, 
                {typeof(TInstObjectsStreamCommand), new TInstObjectsStreamCommandStreamSerializer()}, 
            };
        }
    }
}
