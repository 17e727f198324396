// Stand-in for Sunisoft.IrisSkin, a skin renderer that can't be had here: it keeps its settings
// and leaves the windows in their plain look.
using System.ComponentModel;

namespace Sunisoft.IrisSkin
{
    public class SkinEngine : Component
    {
        public string SkinFile { get; set; }

        public bool SkinDialogs { get; set; }
    }
}
