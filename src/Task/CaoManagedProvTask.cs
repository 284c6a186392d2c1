/*
 * Supplies the provider's task object on top of CaoManagedProvTaskBase; it is Serializable and
 * hidden from COM by ComVisible(false). Its working part mirrors the file class. get_VariableNames
 * scans the static CaoManagedProvController.systemVariableMap and keeps the names whose key is
 * tagged Task. CreateVariable returns the same CaoManagedProvVariable type that files use.
 */
using System;
using System.Runtime.InteropServices;
using ORiN2.ManagedCaoProvBase;
using System.Collections.Generic;

namespace CaoProv.FenteVia.TR7nw
{
    [Serializable]
    [ComVisible(false)]
    public class CaoManagedProvTask : CaoManagedProvTaskBase
    {
        /// <summary>
        /// Parameterless, and nothing is stored on construction.
        /// </summary>
        public CaoManagedProvTask()
        {
        }

        protected override void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// The class owns no resources, so both dispose hooks are empty.
        /// </summary>
        protected override void DisposeManagedObjects()
        {
        }

        protected override void DisposeUnmanagedObjects()
        {
        }


        public override int Attribute
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        public override void Delete(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        protected override object FinalExecute(string bstrCommand, object vntParam)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override string FileName
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        public override string Help
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        public override object ID
        {
            get
            {
                throw new NotImplementedException("The method or operation is not implemented.");
            }
            set
            {
                throw new NotImplementedException("The method or operation is not implemented.");
            }
        }

        public override void Start(int lMode, string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Stop(int lMode, string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Builds a fresh list on each call, so changes to systemVariableMap show up on the next
        /// call. bstrOption is ignored, and when no key is tagged Task the result is an empty
        /// string array, never null.
        /// </summary>
        public override object get_VariableNames(string bstrOption)
        {
            var variableList = new List<string>();
            foreach (var mapItem in CaoManagedProvController.systemVariableMap.Keys)
            {
                if (mapItem.ParentObject == ParentObjectType.Task)
                {
                    variableList.Add(mapItem.Name);
                }
            }
            return variableList.ToArray();
        }

        /// <summary>
        /// Returns a new variable on each call without passing name or option to it.
        /// </summary>
        protected override CaoManagedProvVariableBase CreateVariable(string name, string option)
        {
            return new CaoManagedProvVariable();
        }
    }
}
