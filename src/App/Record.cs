/*
 * Groups six public, mutable numeric fields into one internal class with no behavior.
 */
namespace App{
internal sealed class Record
{
public uint Flags;

public int Start;

public int Length;

public uint Hash;

public uint Marker;

public uint Checksum;}}
