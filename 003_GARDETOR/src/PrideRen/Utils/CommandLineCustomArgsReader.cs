/*
 * Parses key=value pairs from the first command-line argument that starts with -CustomArgs:, with
 * pairs separated by semicolons.
 */
using System;
using System.Collections.Generic;

namespace PrideRen.Utils
{
    public class CommandLineCustomArgsReader
    {
        private const string ARGS_PREFIX = "-CustomArgs:";
        private const char ARGS_SEPARATOR = ';';

        public static Dictionary<string, string> GetCustomArguments()
        {
            Dictionary<string, string> customArgs = new Dictionary<string, string>();
            string[] args = Environment.GetCommandLineArgs();
            if (args == null || args.Length <= 0)
            {
                return customArgs;
            }

            foreach (string arg in args)
            {
                if (string.IsNullOrEmpty(arg) || !arg.StartsWith(ARGS_PREFIX))
                {
                    continue;
                }

                // Replace strips every occurrence of the prefix. Example: -CustomArgs:a=1;b=x=y;c
                // gives a=1 and b=x=y. The entry c has no '=' and is skipped, and a repeated key
                // keeps its first value.
                string[] customArgsSet = arg.Replace(ARGS_PREFIX, string.Empty).Split(ARGS_SEPARATOR);
                foreach (string customArg in customArgsSet)
                {
                    string[] argValue = customArg.Split(new char[] { '=' }, 2);

                    if (argValue.Length != 2 || customArgs.ContainsKey(argValue[0]))
                    {
                        continue;
                    }

                    customArgs.Add(argValue[0], argValue[1]);
                }

                // Only the first matching argument is read.
                break;
            }

            return customArgs;
        }

        public static string GetCustomArgument(string argName)
        {
            Dictionary<string, string> customArgs = GetCustomArguments();
            // Reparses the command line on every call; a missing name gives an empty string.
            return customArgs.ContainsKey(argName) ? customArgs[argName] : string.Empty;
        }
    }
}
