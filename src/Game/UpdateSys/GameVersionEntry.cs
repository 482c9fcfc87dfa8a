/*
 * Holds a version value of any type and compares versions as lower-cased strings; subclasses
 * format it through ToVersionStr.
 */
namespace Game.UpdateSys
{
    using System;
    using Zero.ZeroEngine.Base;

    public class GameVersionEntry
    {
        protected object _version;

        public GameVersionEntry(object version)
        {
            this._version = version;
        }

        public virtual bool IsTheSameVersion(object version)
        {
            // Null on either side throws; "ABC" and "abc" match.
            return (version.ToString().ToLower() == this._version.ToString().ToLower());
        }

        public bool IsTheSameVersionWith(GameVersionEntry entry)
        {
            // A null entry gives false; otherwise the entry's own override decides.
            return ((entry != null) && entry.IsTheSameVersion(this._version));
        }

        public virtual string ToVersionStr()
        {
            return "";
        }

        public object version
        {
            get => 
                this._version;
            set => 
                this._version = value;
        }
    }
}
