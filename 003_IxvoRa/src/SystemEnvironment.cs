/*
 * Names deployment environments; the aliases reuse the values of PRD, PRE and DEV.
 */
namespace IxvoRa
{
    public enum SystemEnvironment
    {
        UNKNOWN,
        PRD,
        PRE,
        DEV,
        Prod = PRD,
        Gray = PRE,
        Test = DEV,
        Production = PRD,
        Release = PRE,
        Development = DEV,

    }
}
