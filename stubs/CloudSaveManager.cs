// Stand-in for the cloud save service, which is not to be had here: every load reports failure.
/// <summary>
/// Cloud save stand-in: Load answers at once that the cloud could not be reached.
/// </summary>
public class CloudSaveManager : ICloudSave<SavedProperties>
{
	public event CloudLoadingDone onCloudLoadingDone;

	public void Load()
	{
		if (onCloudLoadingDone != null)
		{
			onCloudLoadingDone(LoadMessages.noConnection);
		}
	}
}
