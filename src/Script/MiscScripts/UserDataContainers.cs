/// <summary>
/// Holder for user data types of the cloud services (not used without sign-in)
/// </summary>
public static class UserDataContainers
{
}
