// Stand-in for the ORiN2 SDK's managed CAO provider base library and for the CAO engine that
// drives it (the real ones ship only with ORiN2 on Windows). It holds just the members that the
// provider overrides or calls, and the engine's side: connect, execute, add variable / extension /
// robot, variable values and names, OnMessage and ProgId registration.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ORiN2.ManagedCaoProvBase
{
    /// <summary>
    /// Base of every provider object: initialization, execution and child variables.
    /// </summary>
    public abstract class CaoManagedProvBase
    {
        protected virtual void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
        }

        protected abstract void DisposeManagedObjects();

        protected abstract void DisposeUnmanagedObjects();

        protected virtual object FinalExecute(string bstrCommand, object vntParam)
        {
            throw new NotImplementedException();
        }

        protected virtual CaoManagedProvVariableBase CreateVariable(string name, string option)
        {
            throw new NotImplementedException();
        }

        public virtual object get_VariableNames(string bstrOption)
        {
            throw new NotImplementedException();
        }

        public object Execute(string bstrCommand, object vntParam)
        {
            return FinalExecute(bstrCommand, vntParam);
        }

        public CaoManagedProvVariableBase AddVariable(string bstrName, string bstrOption)
        {
            return Initialize(CreateVariable(bstrName, bstrOption), bstrName, bstrOption);
        }

        /// <summary>
        /// The engine hands name, option and parent to a child that a Create* method made.
        /// </summary>
        protected T Initialize<T>(T child, string bstrName, string bstrOption) where T : CaoManagedProvBase
        {
            child.FinalInitialize(bstrName, bstrOption, this);
            return child;
        }
    }

    public abstract class CaoManagedProvControllerBase : CaoManagedProvBase
    {
        private static readonly Dictionary<string, Type> registeredProgIds = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The CAO client's OnMessage event.
        /// </summary>
        public event Action<CaoManagedProvMessageBase> OnMessage;

        /// <summary>
        /// This stub only records the ProgId and type in a process-wide in-memory table and ignores
        /// description, while the ORiN2 library registers the provider as a COM local server in the
        /// Windows registry; registering the same ProgId again, in any letter case, replaces the
        /// earlier type.
        /// </summary>
        public static void RegasmRegisterLocalServer(Type type, string progId, string description)
        {
            lock (registeredProgIds)
            {
                registeredProgIds[progId] = type;
            }
        }

        /// <summary>
        /// Only the in-memory table is changed here: every ProgId mapped to this type is dropped,
        /// and nothing is removed from the Windows registry as the ORiN2 library does.
        /// </summary>
        public static void RegasmUnregisterLocalServer(Type type)
        {
            lock (registeredProgIds)
            {
                foreach (string progId in registeredProgIds.Where(pair => pair.Value == type).Select(pair => pair.Key).ToList())
                {
                    registeredProgIds.Remove(progId);
                }
            }
        }

        /// <summary>
        /// The engine creates a provider by the ProgId it was registered under.
        /// </summary>
        public static CaoManagedProvControllerBase CreateProvider(string progId)
        {
            Type type;
            lock (registeredProgIds)
            {
                if (!registeredProgIds.TryGetValue(progId, out type))
                {
                    throw new ArgumentException("Provider is not registered: " + progId);
                }
            }
            return (CaoManagedProvControllerBase)Activator.CreateInstance(type);
        }

        public void Connect(string bstrName, string bstrOption)
        {
            FinalConnect(bstrName, bstrOption);
        }

        public void Disconnect()
        {
            FinalDisconnect();
        }

        public CaoManagedProvExtensionBase AddExtension(string bstrName, string bstrOption)
        {
            return Initialize(CreateExtension(bstrName, bstrOption), bstrName, bstrOption);
        }

        public CaoManagedProvRobotBase AddRobot(string bstrName, string bstrOption)
        {
            return Initialize(CreateRobot(bstrName, bstrOption), bstrName, bstrOption);
        }

        public void FireOnMessage(CaoManagedProvMessageBase message)
        {
            Action<CaoManagedProvMessageBase> handler = OnMessage;
            if (handler != null)
            {
                handler(message);
            }
        }

        protected abstract void FinalConnect(string bstrName, string bstrOption);

        protected abstract void FinalDisconnect();

        public abstract int Attribute { get; }

        public abstract string Help { get; }

        public abstract object get_CommandNames(string bstrOption);

        public abstract object get_ExtensionNames(string bstrOption);

        public abstract object get_FileNames(string bstrOption);

        public abstract object get_RobotNames(string bstrOption);

        public abstract object get_TaskNames(string bstrOption);

        protected abstract CaoManagedProvCommandBase CreateCommand(string name, string option);

        protected abstract CaoManagedProvExtensionBase CreateExtension(string name, string option);

        protected abstract CaoManagedProvFileBase CreateFile(string name, string option);

        protected abstract CaoManagedProvRobotBase CreateRobot(string name, string option);

        protected abstract CaoManagedProvTaskBase CreateTask(string name, string option);
    }

    public abstract class CaoManagedProvExtensionBase : CaoManagedProvBase
    {
    }

    public abstract class CaoManagedProvRobotBase : CaoManagedProvBase
    {
    }

    public abstract class CaoManagedProvVariableBase : CaoManagedProvBase
    {
        public abstract object Value { get; set; }
    }

    public abstract class CaoManagedProvCommandBase : CaoManagedProvBase
    {
        public abstract int Attribute { get; }

        public abstract string Help { get; }

        public abstract object ID { get; set; }

        public abstract object Parameters { get; set; }

        public abstract int State { get; }

        public abstract int Timeout { get; set; }

        public abstract void Cancel();

        public abstract object Execute(int lOption);
    }

    public abstract class CaoManagedProvFileBase : CaoManagedProvBase
    {
        public abstract int Attribute { get; }

        public abstract object DateCreated { get; }

        public abstract object DateLastAccessed { get; }

        public abstract object DateLastModified { get; }

        public abstract string Help { get; }

        public abstract object ID { get; set; }

        public abstract string Path { get; }

        public abstract int Size { get; }

        public abstract string Type { get; }

        public abstract object Value { get; set; }

        public abstract void Copy(string bstrName, string bstrOption);

        public abstract void Delete(string bstrOption);

        public abstract void Move(string bstrName, string bstrOption);

        public abstract string Run(string bstrOption);

        public abstract object get_FileNames(string bstrOption);

        protected abstract CaoManagedProvFileBase CreateFile(string name, string option);
    }

    public abstract class CaoManagedProvTaskBase : CaoManagedProvBase
    {
        public abstract int Attribute { get; }

        public abstract string FileName { get; }

        public abstract string Help { get; }

        public abstract object ID { get; set; }

        public abstract void Delete(string bstrOption);

        public abstract void Start(int lMode, string bstrOption);

        public abstract void Stop(int lMode, string bstrOption);
    }

    public abstract class CaoManagedProvMessageBase : CaoManagedProvBase
    {
        public abstract object DateTime { get; }

        public abstract string Description { get; }

        public abstract string Destination { get; }

        public abstract int Number { get; }

        public abstract string Source { get; }

        public abstract object Value { get; }

        public abstract void Clear();

        public abstract void Reply(object vntData);
    }
}
