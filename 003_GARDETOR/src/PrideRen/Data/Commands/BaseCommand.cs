/*
 * Sends the object's public instance fields as one keyed message through StreamLuasrv and keeps
 * the reply. PrepareAndSend stores the callbacks first, so they are in place when the answer or
 * failure arrives. An answer becomes AnswerData through LuasrvModel.Create before onSuccess runs.
 * A failure is logged as a warning, then handed to onFailure.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Interlace.Amf;
using PrideRen.LuasrvMod;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace PrideRen.Data.Commands
{
    /// <summary>
    /// An older game server request: its public fields (ints, doubles, strings, bools) are the
    /// message, sent through StreamLuasrv; the answer is kept in AnswerData.
    /// </summary>
    public class BaseCommand
    {
        private Action _onSuccess;
        private Action<string> _onFailure;

        public AmfArray AnswerData { get; private set; }

        /// <summary>
        /// Sends at once when immediately is true; otherwise PrepareAndSend sends it.
        /// </summary>
        public BaseCommand Send(bool immediately = true)
        {
            if (immediately)
            {
                PrideRen.NetModule.StreamLuasrv.StreamLuasrv.Get.Send(ToMessage(), OnAnswer, OnFailure);
            }
            return this;
        }

        public void PrepareAndSend(Action onSuccess, Action<string> onFailure)
        {
            // These are stored before Send so the reply handlers can see them. Either may be null,
            // and the handlers then skip it.
            _onSuccess = onSuccess;
            _onFailure = onFailure;
            Send();
        }

        private void OnAnswer(TreeNode answer)
        {
            AnswerData = LuasrvModel.Create(answer);
            _onSuccess?.Invoke();
        }

        private void OnFailure(string error)
        {
            Logs.Add(GetType().Name + " failed: " + error, LoggerLevel.WARNING);
            _onFailure?.Invoke(error);
        }

        private TreeNode ToMessage()
        {
            var message = new Dictionary<string, TreeNode>();
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = field.GetValue(this);
                message[field.Name] = value is int ? new TreeNode((int)value)
                    : value is bool ? new TreeNode((bool)value)
                    : value is string ? new TreeNode((string)value)
                    : value == null ? new TreeNode()
                    : new TreeNode(Convert.ToDouble(value));
            }
            return new TreeNode(message);
        }
    }
}
