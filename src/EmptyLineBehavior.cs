/// <summary>
/// Four ways to treat an empty line, from NoColumns to EndOfFile.
/// </summary>
public enum EmptyLineBehavior
{
  NoColumns,
  EmptyColumn,
  Ignore,
  EndOfFile
}
