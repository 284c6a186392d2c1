/*
 * Carries one provider message as read-only data. The constructors fill six private fields once,
 * and the overridden properties only return them. The shorter constructors chain to the
 * six-argument one, defaulting the timestamp to DateTime.Now and the description, source and
 * destination to string.Empty. Unlike the other provider classes, it is ComVisible(true) with
 * ClassInterfaceType.None and a fixed Guid. COM clients therefore reach it through the interfaces
 * it implements rather than through a generated class interface.
 */
using System;
using System.Runtime.InteropServices;
using ORiN2.ManagedCaoProvBase;

namespace CaoProv.FenteVia.TR7nw
{
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("8187e18f-4845-47a9-8f07-94ff7506a680")]
    public class CaoManagedProvMessage : CaoManagedProvMessageBase
    {
        int _number;
        object _value;
        DateTime _datetime;
        string _description;
        string _source;
        string _destination;

        /// <summary>
        /// DateTime.Now is read at construction, so the timestamp marks when this object was built,
        /// in local time.
        /// </summary>
        public CaoManagedProvMessage(int number, object value)
            : this(number, value, System.DateTime.Now, string.Empty, string.Empty, string.Empty)
        {
        }

        public CaoManagedProvMessage(int number, object value, DateTime datetime)
            : this(number, value, datetime, string.Empty, string.Empty, string.Empty)
        {
        }

        public CaoManagedProvMessage(int number, object value, DateTime datetime, string description)
            : this(number, value, datetime, description, string.Empty, string.Empty)
        {
        }

        public CaoManagedProvMessage(int number, object value, DateTime datetime, string description, string source)
            : this(number, value, datetime, description, source, string.Empty)
        {
        }

        /// <summary>
        /// Stores the arguments as given. A null description, source or destination passed here
        /// stays null and is not replaced with string.Empty.
        /// </summary>
        public CaoManagedProvMessage(int number, object value, DateTime datetime, string description, string source, string destination)
        {
            _number = number;
            _value = value;
            _datetime = datetime;
            _description = description;
            _source = source;
            _destination = destination;
        }

        protected override void DisposeManagedObjects()
        {
        }

        protected override void DisposeUnmanagedObjects()
        {
        }

        /// <summary>
        /// Leaves every field untouched, so Number, Value and the other properties report the same
        /// data after Clear as before it.
        /// </summary>
        public override void Clear()
        {
            // do nothing
        }

        public override void Reply(object vntData)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }


        /// <summary>
        /// Returns the stored DateTime boxed as object, because the base property is typed object.
        /// </summary>
        public override object DateTime
        {
            get { return this._datetime; }
        }

        public override string Description
        {
            get { return this._description; }
        }

        public override string Destination
        {
            get { return this._destination; }
        }

        public override int Number
        {
            get { return this._number; }
        }

        public override string Source
        {
            get { return this._source; }
        }

        public override object Value
        {
            get { return this._value; }
        }
    }
}
