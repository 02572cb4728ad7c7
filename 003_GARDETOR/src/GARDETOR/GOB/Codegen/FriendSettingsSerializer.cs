/*
 * Copies six int settings into a FriendSettings object from either a LuasrvModel<TreeNode, int> or
 * a TreeNode. Deserialize creates a new object and Update refills one the caller passes in. Both
 * routes end in an UpdateInternal overload that assigns each field from the key of the same name,
 * with no collections or nested nodes involved.
 */
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

#pragma warning disable 108, 114, 618, 0414

namespace GARDETOR.GOB.Codegen
{
    #region Serializers

    public sealed class FriendSettingsSerializer : ValueObjectSerializer
    {
        public FriendSettingsSerializer()
        {
        }


        /// <summary>
        /// Returns a new FriendSettings whose fields are all set by UpdateInternal.
        /// </summary>
        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            FriendSettings o = new FriendSettings();
            UpdateInternal(o, model);
            return o;
        }


        /// <summary>
        /// The cast throws InvalidCastException for a non-FriendSettings obj. Otherwise the fields
        /// are overwritten on the caller's instance.
        /// </summary>
        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            var o = (FriendSettings)obj;

            UpdateInternal(o, model);
        }


        void UpdateInternal(FriendSettings result, LuasrvModel<TreeNode, int> model)
        {
            result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            result.forceUpdateInterval = ElmenexHelpers.GetContainer(model["forceUpdateInterval"]).IntValue;
            result.maxCount = ElmenexHelpers.GetContainer(model["maxCount"]).IntValue;
            result.inviteTimeout = ElmenexHelpers.GetContainer(model["inviteTimeout"]).IntValue;
            result.maxInvitesIn = ElmenexHelpers.GetContainer(model["maxInvitesIn"]).IntValue;
            result.maxInvitesOut = ElmenexHelpers.GetContainer(model["maxInvitesOut"]).IntValue;

        }


        public override object Deserialize(TreeNode model)
        {
            FriendSettings o = new FriendSettings();
            UpdateInternal(o, model);
            return o;
        }


        public override void Update(object obj, TreeNode model)
        {
            var o = (FriendSettings)obj;

            UpdateInternal(o, model);
        }


        /// <summary>
        /// Each ExtractInt call passes 0 as its fallback argument.
        /// </summary>
        void UpdateInternal(FriendSettings result, TreeNode model)
        {
            result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
            result.forceUpdateInterval = ElmenexHelpers.ExtractInt(model, "forceUpdateInterval", 0);
            result.maxCount = ElmenexHelpers.ExtractInt(model, "maxCount", 0);
            result.inviteTimeout = ElmenexHelpers.ExtractInt(model, "inviteTimeout", 0);
            result.maxInvitesIn = ElmenexHelpers.ExtractInt(model, "maxInvitesIn", 0);
            result.maxInvitesOut = ElmenexHelpers.ExtractInt(model, "maxInvitesOut", 0);

        }
    }

    #endregion
}
