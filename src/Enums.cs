/// <summary>
/// Holds the game's enum types and ParseEnum, which turns a string into a member of any enum by
/// name while ignoring letter case; Enum.Parse throws when no member matches.
/// </summary>
public class Enums
{
    public enum Action
    {
        Spawn,
        Walk,
        Run,
        Wait,
        Speak
    }

    public enum GameOverType
    {
        Escaped,
        Timing,
        CitizenDead
    }

    public enum Screen
    {
        Splash,
        MainMenu,
        Weapon,
        WeaponUpgrade,
        WeaponBuy,
        Mission,
        Game
    }

    public enum Upgrade
    {
        Muzzle,
        Ammo,
        Body,
        Grip,
        Scope,
        Clip
    }

    public enum CoinType
    {
        Gold,
        Diamond
    }

    public static T ParseEnum<T>(string value)
    {
        return (T)System.Enum.Parse(typeof(T), value, true);
    }
}
