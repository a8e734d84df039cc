// Stand-ins of the third-party assets: the tests read the values the stand-ins hold (e.g. the current music).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]
