/*
 * Holds one process-wide stopwatch, created stopped; nothing here starts it.
 */
using System.Diagnostics;

namespace TordeVo
{
    public static class Settings
    {
        public static readonly Stopwatch GLOBALWATCH = new Stopwatch();
    }
}
