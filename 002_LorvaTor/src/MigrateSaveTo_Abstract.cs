/// <summary>
/// Each save migration step implements TryMigrateSave, which edits the save in place and may set it
/// to null.
/// </summary>
public abstract class MigrateSaveTo_Abstract
{
	public abstract void TryMigrateSave(ref LocalGameSave aSaveGame);
}
