// Stand-in for Prime31's social plugins: the base types of their Facebook Graph DTOs (src/Prime31 derives from them). Part of stubs/, see README.md.
namespace Prime31
{
    /// <summary>The base of the Graph API result classes.</summary>
    public class FacebookBaseDTO
    {
    }

    /// <summary>The paging part of a Graph API list result.</summary>
    public class FacebookResultsPaging
    {
    }
}
