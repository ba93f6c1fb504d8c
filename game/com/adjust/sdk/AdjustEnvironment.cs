/*
 * Selects the Adjust SDK environment: sandbox for testing, or production.
 */
namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Sandbox,
        Production
    }
}
