/*
 * Three language choices numbered from 0: ENGLISH 0, JAPANESE 1, KOREAN 2.
 */
namespace ST
{
    public enum Language
    {
        ENGLISH,
        JAPANESE,
        KOREAN
    }
}
