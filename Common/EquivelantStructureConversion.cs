using System.Reflection;

namespace Common
{
    /// <summary>
    /// Copies an object into an object of another type with the same shape: every public
    /// property of TIn that TOut also has, with the same name and type, is copied. Used where two
    /// service references each carry their own copy of a data contract (e.g. the room service's
    /// TRRoom and the user service's TRRoom).
    /// </summary>
    public static class EquivelantStructureConversion<TIn, TOut> where TOut : new()
    {
        public static TOut Convert(TIn input)
        {
            TOut output = new TOut();
            foreach (PropertyInfo source in typeof(TIn).GetProperties())
            {
                PropertyInfo target = typeof(TOut).GetProperty(source.Name);
                if (target != null && target.CanWrite && target.PropertyType == source.PropertyType)
                {
                    target.SetValue(output, source.GetValue(input, null), null);
                }
            }
            return output;
        }
    }
}
