/*
 * Scene identifiers for the helper package: MainMenu, Levels and Gameplay.
 */
namespace Gamestrap
{
    public enum ESceneNames
    {
        MainMenu,
        Levels,
        Gameplay
    }
}
