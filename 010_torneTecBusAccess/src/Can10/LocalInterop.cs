/*
 * Declares an empty internal class in the Can10 namespace, without members.
 */
namespace torneTec.BusAccess.Can10
{
   internal class LocalInterop
   {
   }
}
