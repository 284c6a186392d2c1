// Stand-in for the ORiN2 SDK's option string parser and the CAO engine's event interface
// (see ManagedCaoProvBase.cs).
using System;
using System.Collections.Generic;

namespace ORiN2.CAO.Provider.Utility
{
    /// <summary>
    /// Parses a CAO option string "KEY=VALUE,KEY=VALUE"; keys are case-insensitive.
    /// </summary>
    public class OptionStringParser
    {
        private readonly Dictionary<string, string> options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public OptionStringParser(string option)
        {
            foreach (string item in (option ?? string.Empty).Split(','))
            {
                string[] pair = item.Split(new[] { '=' }, 2);
                if (pair[0].Trim().Length > 0)
                {
                    options[pair[0].Trim()] = (pair.Length > 1) ? pair[1].Trim() : string.Empty;
                }
            }
        }

        public bool ContainsKey(string key)
        {
            return options.ContainsKey(key);
        }

        public string this[string key]
        {
            get { return options[key]; }
        }
    }
}

namespace CAOPROVLib
{
    /// <summary>
    /// The controller's event interface that a CAO client listens on.
    /// </summary>
    public interface _ICaoProvControllerEvents
    {
        void OnMessage(object pICaoMess);
    }
}
