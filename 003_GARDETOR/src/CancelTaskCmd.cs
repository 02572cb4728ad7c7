/*
 * Builds a cancel-task command from a task and sends it, passing the optional success and failure
 * callbacks on to the command base.
 */
using System;

using PrideRen.Data.Commands;

using Interlace.Amf;

public class CancelTaskCmd : BaseCommand {
	public int taskId;
	public string cmd = "cancelTask";

	//+ Constructor
	private CancelTaskCmd (int taskId) {
		this.taskId = taskId;
	}

	//——————————————————————————————————————————————————————————————————————————————————————————————
	public static void PrepareAndSend(UserTaskData userTaskData, Action onSuccess = null, Action<string> onFailure = null) {
		// The task's tplId, not another id, becomes taskId.
		new CancelTaskCmd(userTaskData.tplId).Send(false)
			.PrepareAndSend (onSuccess, onFailure);
	}
	//——————————————————————————————————————————————————————————————————————————————————————————————
}
