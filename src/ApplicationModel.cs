/*
 * The run's state, kept in static fields across scenes. GMMenu.Start sets each one to its
 * starting value; ChooseDifficulty, the places and the end of a run change them.
 */
public class ApplicationModel
{
    public static float baseDif = .5f, dif = .5f, length = 1f, scr = 0f;
    public static float increment = 0.08f, vaikeustasojako = 1f, effectVolume = 1f;
    public static int paikkojamentylapi = 0, coins = 0, top = 0;
}
