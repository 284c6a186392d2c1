/*
 * Describes one system variable by its parent object type and name. Equality, hashing and ordering
 * ignore the letter case of the name, so an instance can serve as a dictionary key matched in any
 * case.
 */
using System;
using ORiN2.CAO.Provider;

namespace CaoProv.FenteVia.TR7nw
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SystemVariableInfo : IComparable<SystemVariableInfo>
    {
        private string _name;
        private ParentObjectType _parentObject;

        public SystemVariableInfo(ParentObjectType parent, string name)
        {
            _parentObject = parent;
            _name = name;
        }

        public ParentObjectType ParentObject
        {
            get { return _parentObject; }
        }

        public string Name
        {
            get { return _name; }
        }

        public override bool Equals(object obj)
        {
            SystemVariableInfo info = obj as SystemVariableInfo;
            if (info == null)
            {
                return false;
            }

            /// 大文字として扱う
            return (ParentObject == info.ParentObject
                && Name.ToUpper() == info.Name.ToUpper());
        }

        public override int GetHashCode()
        {
            // Hashes the parent type and the upper-cased name joined by a tab, so instances that
            // Equals treats as equal give the same hash.
            string s = string.Format("{0}\t{1}", ParentObject, Name.ToUpper());
            return s.GetHashCode();
        }

        public int CompareTo(SystemVariableInfo other)
        {
            // Orders by parent type first and only then by upper-cased name.
            int result = ParentObject.CompareTo(other.ParentObject);
            if (result == 0)
            {
                /// 大文字として扱う
                result = Name.ToUpper().CompareTo(other.Name.ToUpper());
            }
            return result;
        }
    }
}
