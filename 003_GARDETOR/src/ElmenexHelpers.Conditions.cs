using System;
using Core.OptionalNamespace;
using GARDETOR.GOB.JsTree;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Service;

public static partial class ElmenexHelpers
{
    /// <summary>
    /// Evaluates a script condition for the current user and content. A missing condition holds;
    /// one that fails while evaluated does not. Without a context, a pooled GOB context is used.
    /// </summary>
    public static bool IsConditionValid(JsMethod condition, IContext context = null)
    {
        if (condition == null)
        {
            return true;
        }

        IContext evaluation = context ?? GoBJsContext.Retain();
        try
        {
            bool result = JsTools.ToBool(condition.Evaluate(evaluation));
            if (evaluation.Error != null)
            {
                Logs.Add("Script condition failed: " + evaluation.Error, LoggerLevel.ERROR);
                return false;
            }
            return result;
        }
        catch (Exception e)
        {
            Logs.Add(e);
            return false;
        }
        finally
        {
            if (context == null)
            {
                GoBJsContext.Release(evaluation);
            }
        }
    }

    /// <summary>
    /// Ok when the condition holds (as IsConditionValid); otherwise the text to show why not.
    /// </summary>
    public static Result<string> EvaluateCondition(JsMethod condition)
    {
        if (IsConditionValid(condition))
        {
            return Result.Ok();
        }
        return Lang.Text("ui.condition.not_met");
    }
}
