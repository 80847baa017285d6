/*
 * Values start at 1, so default(LanguageType) is 0, no named member.
 */
namespace TimeSystem
{
    public enum LanguageType
    {          
        chinese=1,
        usa=2
    }
}
