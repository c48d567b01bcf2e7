// Stand-in for the CMS host's data identity type.
namespace EPiServer.Data;

public class Identity
{
}
