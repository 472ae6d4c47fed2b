// Stand-in for the PaperPlaneTools alert asset: the type its platform adapter interface names.
namespace PaperPlaneTools
{
    public class Alert { }
}
