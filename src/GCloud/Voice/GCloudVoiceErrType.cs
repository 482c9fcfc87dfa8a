namespace GCloud.Voice
{
    /// <summary>
    /// Which voice operation an error code came from, for the error report.
    /// </summary>
    public enum GCloudVoiceErrType
    {
        GCLOUD_VOICE_JOIN_TEAM_ROOM,
        GCLOUD_VOICE_JOIN_NATIONAL_ROOM,
        GCLOUD_VOICE_QUIT_ROOM,
        GCLOUD_VOICE_OPEN_MIC,
        GCLOUD_VOICE_CLOSE_MIC,
        GCLOUD_VOICE_OPEN_SPEAKER,
        GCLOUD_VOICE_CLOSE_SPEAKER,
        GCLOUD_VOICE_SET_SPEAKER_VOLUME,
    }
}
