// Stand-in for the HardCodeLab Tutorial Master asset: the global name `TutorialMaster`, so that
// `TutorialMaster.tutorial` and `TutorialMaster.frame` resolve both in files that use the namespace
// HardCodeLab and in files that use HardCodeLab.TutorialMaster. The nested classes only re-expose the
// static members of HardCodeLab.TutorialMaster.tutorial and .frame.
#pragma warning disable CS8981 // the asset's lower-case type names are kept as the game calls them
public static class TutorialMaster
{
    public sealed class tutorial : global::HardCodeLab.TutorialMaster.tutorial
    {
        private tutorial() { }
    }

    public sealed class frame : global::HardCodeLab.TutorialMaster.frame
    {
        private frame() { }
    }
}
