/*
 * Identifies one digital input by its global index and the name of its module. Equality is by
 * value over both fields, so equal pairs match in lists and hashed collections.
 */
namespace ivF1.LogicalSignals.Entities
{
    public class ivF1PhysicalSignal
    {
        public readonly int Index;
        public readonly string Module;

        public ivF1PhysicalSignal(int index, string module)
        {
            Index = index;
            Module = module;
        }

        public override bool Equals(object obj)
        {
            // This is an exact type check, so subclasses never compare equal.
            if (obj == null || obj.GetType() != typeof(ivF1PhysicalSignal))
            {
                return false;
            }
            var ob = (ivF1PhysicalSignal)obj;
            if (ob.Index != Index)
            {
                return false;
            }
            if (ob.Module != Module)
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Example: Index 2 with a null Module gives (13*7+2)*7+0 = 651.
            int hash = 13;
            hash = hash*7 + Index.GetHashCode();
            hash = hash*7 + (Module != null ? Module.GetHashCode() : 0);
            return hash;
        }
    }
}
