using System;
using System.Linq;

namespace torneTec.ApplicationManagement.Interfaces.CfgDeskSolution
{
    /// <summary>
    /// Enables conversation between different implementations of
    /// the CfgDeskSolution framework.
    /// </summary>
    public abstract class ConversionAspect : AspectBase
    {
        /// <summary>
        /// Tries to convert an object from another implementation of
        /// this framework (<paramref name="fromApp"/>) to this.
        /// </summary>
        /// <param name="converted">The converted object if the method
        /// succeeds. This can also be an object of another implementation.</param>
        /// <param name="fromApp">The other implementation to convert from.
        /// In most cases the conversion algorithm of other implementations
        /// will be superior so especially this frameworks 'own' algorithms
        /// should only be other implementations are not able to convert.</param>
        /// <param name="fromObj">The object to convert from.</param>
        /// <returns>Success code.</returns>
        public abstract bool ConvertFrom(
            ref IObjectBase converted,
            CfgDeskSolution fromApp,
            IObjectBase fromObj);

        /// <summary>
        /// Tries to convert an object to the other implementation
        /// of this framework (<paramref name="toApp"/>) from this
        /// (underlying application
        /// of the parameter <paramref name="fromObj"/>).
        /// </summary>
        /// <param name="toApp">The other implementation to convert to.
        /// In most cases the conversion algorithm of other implementations
        /// will be superior so especially this frameworks 'own' algorithms
        /// should only be other implementations are not able to convert.</param>
        /// <param name="converted">The converted object if the method
        /// succeeds. This can also be an object of another implementation.</param>
        /// <param name="fromObj">The object to convert from.</param>
        /// <returns>Success code.</returns>
        public abstract bool ConvertTo(
            CfgDeskSolution toApp,
            ref IObjectBase converted,
            IObjectBase fromObj);

        /// <summary>
        /// Tries to convert an object from the 'outside',
        /// that is a generic object or an object of another framework.
        /// </summary>
        /// <param name="converted">The converted object if the method
        /// succeeds.</param>
        /// <param name="fromObj">The object to convert from.
        /// It can be a .Net type or even a base type of another
        /// framework like a CAF.Foundation.BasicEntityModels.IObject.</param>
        /// <returns>Success code.</returns>
        public abstract bool ConvertFromOutside(
            ref IObjectBase converted,
            object fromObj);

        /// <summary>
        /// Tries to convert an object from to the 'outside',
        /// that is a generic object or an object of another framework.
        /// </summary>
        /// <param name="fromObj">The object to convert to.</param>
        /// <param name="converted">The converted object if the method
        /// succeeds.
        /// This can also be an instance of a .Net type or even a base type of another
        /// framework like a CAF.Foundation.BasicEntityModels.IObject.</param>
        /// <returns>Success code.</returns>
        public abstract bool ConvertToOutside(
            IObjectBase fromObj,
            ref object converted);

        /// <summary>
        /// Handy convert method that takes the ConversionAspects
        /// of both applications and tests whether
        /// a conversion is possible.
        /// </summary>
        /// <param name="toApp">Conversion to.</param>
        /// <param name="converted">Converted object, if method succeeds.</param>
        /// <param name="fromApp">Conversion from.</param>
        /// <param name="fromObj">Conversion from the object.</param>
        /// <returns>Success code.</returns>
        public static bool Convert(
            CfgDeskSolution toApp,
            ref IObjectBase converted,
            CfgDeskSolution fromApp,
            IObjectBase fromObj)
        {
            {
                // The target implementation is asked first, so its ConvertFrom wins whenever both
                // sides could convert.
                ConversionAspect cfA = toApp.ConversionAspect;
                // A null aspect is skipped rather than failing, letting the other side still try.
                if (cfA != null && cfA.ConvertFrom(ref converted, fromApp, fromObj))
                    return true;
            }
            {
                // Fallback: the source implementation converts outward. Both solution arguments
                // must be non-null or this throws.
                ConversionAspect cfA = fromApp.ConversionAspect;
                // When the first attempt fails, converted may already have been written by it and
                // is passed on as is.
                if (cfA != null && cfA.ConvertTo(toApp, ref converted, fromObj))
                    return true;
            }
            // False means neither side converted; converted may still hold whatever a failed
            // attempt left in it.
            return false;
        }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        protected ConversionAspect()
        {
            // necessary because of internal constructor
        }
    }
}
