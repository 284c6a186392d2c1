/*
 * Reads typed commands from the console, one a line, and forwards each to a provider controller
 * that CreateProvider builds by ProgId after the installer's Commit. Every command runs inside its
 * own try block, so a failing call prints its message and the loop goes on to the next line. At
 * end of input or on "quit" the controller is disconnected and the installer's Uninstall runs.
 */
using System;
using System.Collections;
using System.Linq;
using ORiN2.ManagedCaoProvBase;

namespace CaoProv.FenteVia.TR7nw.Example
{
    /// <summary>
    /// A console CAO client that does the engine's and a client's part, as ORiN2's provider tester does:
    /// registers the provider, creates its controller by ProgId and runs one typed command a line.
    /// </summary>
    class Program
    {
        static void Main()
        {
            var installer = new ProviderInstaller();
            // Commit has to run before the next line, because CreateProvider throws
            // ArgumentException for a ProgId that has not been registered.
            installer.Commit(new Hashtable());
            var controller = CaoManagedProvControllerBase.CreateProvider("CaoProv.FenteVia.TR7nw");
            controller.OnMessage += message => Console.WriteLine("OnMessage {0}: {1}", message.Number, message.Value);

            string line;
            // The loop stops when ReadLine returns null at end of input, or when the trimmed line
            // is exactly "quit". A line such as "quit now" does not match and falls through to the
            // unknown-command branch.
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                // RemoveEmptyEntries collapses runs of spaces. A blank line therefore gives an
                // empty array, FirstOrDefault returns null, and that line is skipped.
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    switch (words.FirstOrDefault())
                    {
                        case null:
                            break;
                        case "connect":
                            // A command without a second word throws IndexOutOfRangeException
                            // here; the catch below prints it.
                            controller.Connect("TR7nw", words[1]);
                            break;
                        case "disconnect":
                            controller.Disconnect();
                            break;
                        case "exec":
                            // Every word after the command name is passed as one string array in
                            // the parameter argument.
                            Print(controller.Execute(words[1], words.Skip(2).ToArray()));
                            break;
                        case "get":
                            // Each get creates a new variable object. The variable's own
                            // initialization rejects any name not defined for its parent.
                            Print(controller.AddVariable(words[1], "").Value);
                            break;
                        case "set":
                            // The remaining words are joined with single spaces, so "set X a   b"
                            // writes "a b".
                            controller.AddVariable(words[1], "").Value = string.Join(" ", words.Skip(2));
                            break;
                        case "xget":
                            // The extension name must parse as an IP address. Otherwise the
                            // extension's initialization throws FormatException.
                            Print(controller.AddExtension(words[1], "").AddVariable(words[2], "").Value);
                            break;
                        case "xset":
                            controller.AddExtension(words[1], "").AddVariable(words[2], "").Value = string.Join(" ", words.Skip(3));
                            break;
                        case "names":
                            // With no argument this lists the controller's names. "robot" lists
                            // the names of a robot object called "robot", and any other word is
                            // taken as an extension name.
                            Print(words.Length == 1 ? controller.get_VariableNames("")
                                : words[1] == "robot" ? controller.AddRobot("robot", "").get_VariableNames("")
                                : controller.AddExtension(words[1], "").get_VariableNames(""));
                            break;
                        default:
                            Console.WriteLine("unknown command: " + words[0]);
                            break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }

            // This runs even when a disconnect command was already given.
            controller.Disconnect();
            installer.Uninstall(new Hashtable());
        }

        /// <summary>
        /// Prints a value; an array as its items joined by commas.
        /// </summary>
        static void Print(object value)
        {
            var array = value as Array;
            // An array prints as its items joined by commas with no spaces, so {"a","b"} prints
            // "a,b". A null value prints an empty line, because Convert.ToString(null) returns "".
            Console.WriteLine(array != null ? string.Join(",", array.Cast<object>()) : Convert.ToString(value));
        }
    }
}
