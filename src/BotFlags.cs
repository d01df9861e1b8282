/*
 * Two static classes hold matching sets of five global flags, one per bot name, readable and
 * writable from anywhere without an instance.
 */
using UnityEngine;

public static class Seenbot
{
    public static bool ghost;
    public static bool corpse;
    public static bool bear;
    public static bool facture;
    public static bool knight =false;
}
public static class Activebot
{
    public static bool ghost;
    public static bool corpse;
    public static bool bear;
    public static bool facture;
    public static bool knight =false;
}
