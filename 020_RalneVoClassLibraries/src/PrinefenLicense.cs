using System.ComponentModel;

namespace RalneVo.ClassLibraries
{
    /// <summary>
    /// Licence of a control used in a designer. No licence can be had here: the check always refuses.
    /// </summary>
    public static class PrinefenLicense
    {
        public static void Validate(string product)
        {
            throw new LicenseException(typeof(PrinefenLicense), null, "No licence for " + product);
        }
    }

    /// <summary>
    /// The same licence check under its other name
    /// </summary>
    public static class TpaLicense
    {
        public static void Validate(string product)
        {
            PrinefenLicense.Validate(product);
        }
    }
}
