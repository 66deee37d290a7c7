/*
 * Only declares a static Initialize method and a constructor, both empty and marked NoInlining so
 * they stay real calls.
 */
using System.Runtime.CompilerServices;

namespace ModuleSupport
{
  internal class ModuleInitializer
  {
    private static bool initialized;
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Initialize()
    {
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ModuleInitializer()
    {
    }
  }
}
