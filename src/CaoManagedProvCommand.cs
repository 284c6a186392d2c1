/*
 * Supplies the provider's command object as a subclass of CaoManagedProvCommandBase. It is marked
 * Serializable and is kept out of COM type-library export by ComVisible(false). Its initialization
 * hook and both disposal hooks have empty bodies, so creating or disposing an instance changes no
 * state and holds no resources of its own.
 */
using System;
using System.Runtime.InteropServices;
using ORiN2.ManagedCaoProvBase;

namespace CaoProv.FenteVia.TR7nw
{
    [Serializable]
    [ComVisible(false)]
    public class CaoManagedProvCommand : CaoManagedProvCommandBase
    {
        /// <summary>
        /// Ignores the name, option and parent it receives. Nothing is stored, so no other member
        /// of this class can read them back later.
        /// </summary>
        protected override void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
        }

        /// <summary>
        /// Empty because the class owns no managed objects. Any disposable field added to this
        /// class would need releasing here.
        /// </summary>
        protected override void DisposeManagedObjects()
        {
        }

        /// <summary>
        /// No unmanaged handles are held, so there is nothing to free.
        /// </summary>
        protected override void DisposeUnmanagedObjects()
        {
        }
        

        public override int Attribute
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        public override void Cancel()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override object Execute(int lOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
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

        public override object Parameters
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

        public override int State
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        public override int Timeout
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
    }
}
