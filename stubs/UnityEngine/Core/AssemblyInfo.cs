// Stand-in for Unity's engine: the plugin stand-ins clear their statics through StandInPlayer.Resetting.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Plugins")]
