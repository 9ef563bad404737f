/*
 * Sound identifiers numbered from zero in declaration order.
 */
using UnityEngine;

public enum Musics
{
    Music = 0,
    Accept,
    Accept2,
    Fail,
    Other,
    Close,
    MainMenu,
    Bonus,
    Win,
    Lose
}
