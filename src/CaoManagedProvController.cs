/*
 * Hooks provider registration into the .NET installer tooling. RunInstaller(true) lets an
 * installer utility find ProviderInstaller. Its Commit registers CaoManagedProvController, and its
 * Rollback and Uninstall both make the reverse unregister call.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using ORiN2.ManagedCaoProvBase;
using CaoProv.FenteVia.TR7nw.Models;
using CaoProv.FenteVia.TR7nw.Models.SendData;
using CaoProv.FenteVia.TR7nw.Models.RecieveData;

namespace CaoProv.FenteVia.TR7nw
{
    [RunInstaller(true)]
    public class ProviderInstaller : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Commit runs only after every install step has succeeded, so registration happens once
        /// the install is final. stateSaver is not read.
        /// </summary>
        public override void Commit(System.Collections.IDictionary stateSaver)
        {
            CaoManagedProvController.RegisterFunction(typeof(CaoManagedProvController));
        }

        /// <summary>
        /// Rollback and Uninstall make the same unregister call, so undoing a failed install and
        /// removing a finished one share one path.
        /// </summary>
        public override void Rollback(System.Collections.IDictionary savedState)
        {
            CaoManagedProvController.UnregisterFunction(typeof(CaoManagedProvController));
        }

        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            CaoManagedProvController.UnregisterFunction(typeof(CaoManagedProvController));
        }

    }
}
