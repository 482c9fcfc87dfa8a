// Plain stand-in for the GCloudVoice SDK (absent; the real engine is native): the engine keeps its state
// (app info, init, mode, rooms, mic, speaker) and answers room joins and quits through its completion
// events on the next Poll, as the SDK does. No audio is recorded or played.
using System.Collections.Generic;

namespace gcloud_voice
{
    public abstract class IGCloudVoice
    {
        public enum GCloudVoiceCompleteCode
        {
            GV_ON_JOINROOM_SUCC = 1,
            GV_ON_QUITROOM_SUCC = 5,
        }

        public delegate void JoinRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);
        public delegate void QuitRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);

        public abstract event JoinRoomCompleteHandler OnJoinRoomComplete;
        public abstract event QuitRoomCompleteHandler OnQuitRoomComplete;

        public abstract int SetAppInfo(string appID, string appKey, string openID);
        public abstract int Init();
        public abstract int SetMode(GCloudVoiceMode mode);
        public abstract int Pause();
        public abstract int Resume();
        public abstract int JoinTeamRoom(string roomName, int msTimeout);
        public abstract int JoinNationalRoom(string roomName, GCloudVoiceRole role, int msTimeout);
        public abstract int QuitRoom(string roomName, int msTimeout);
        public abstract int OpenMic();
        public abstract int CloseMic();
        public abstract int OpenSpeaker();
        public abstract int CloseSpeaker();
        public abstract int SetSpeakerVolume(int vol);
        public abstract int Poll();
    }

    public static class GCloudVoice
    {
        static IGCloudVoice engine;

        public static IGCloudVoice GetEngine()
        {
            return engine ?? (engine = new Engine());
        }

        class Engine : IGCloudVoice
        {
            public override event JoinRoomCompleteHandler OnJoinRoomComplete;
            public override event QuitRoomCompleteHandler OnQuitRoomComplete;

            bool hasAppInfo, inited, paused;
            GCloudVoiceMode mode = GCloudVoiceMode.RealTime;
            readonly Dictionary<string, GCloudVoiceRole> rooms = new Dictionary<string, GCloudVoiceRole>();
            readonly Queue<System.Action> completions = new Queue<System.Action>();
            int nextMember = 1;

            static int Code(GCloudVoiceErr e) { return (int)e; }

            int Ready()
            {
                if (!inited) return Code(GCloudVoiceErr.GCLOUD_VOICE_NEED_INIT);
                return mode == GCloudVoiceMode.RealTime ? 0 : Code(GCloudVoiceErr.GCLOUD_VOICE_MODE_STATE_ERR);
            }

            public override int SetAppInfo(string appID, string appKey, string openID)
            {
                if (string.IsNullOrEmpty(appID) || string.IsNullOrEmpty(appKey) || string.IsNullOrEmpty(openID)) return Code(GCloudVoiceErr.GCLOUD_VOICE_PARAM_NULL);
                hasAppInfo = true;
                return 0;
            }

            public override int Init()
            {
                if (!hasAppInfo) return Code(GCloudVoiceErr.GCLOUD_VOICE_NEED_SETAPPINFO);
                inited = true;
                return 0;
            }

            public override int SetMode(GCloudVoiceMode m) { mode = m; return inited ? 0 : Code(GCloudVoiceErr.GCLOUD_VOICE_NEED_INIT); }
            public override int Pause() { paused = true; return 0; }
            public override int Resume() { paused = false; return 0; }

            /// <summary>
            /// msTimeout is ignored here, so an accepted join always succeeds. It completes with
            /// GV_ON_JOINROOM_SUCC on the next Poll, and member IDs simply count up from 1. In the
            /// SDK the join goes over the network and can also report failure or a timeout.
            /// </summary>
            int Join(string roomName, GCloudVoiceRole role)
            {
                int ready = Ready();
                if (ready != 0) return ready;
                if (string.IsNullOrEmpty(roomName) || roomName.Length > 127) return Code(GCloudVoiceErr.GCLOUD_VOICE_PARAM_INVALID);
                rooms[roomName] = role;
                int member = nextMember++;
                completions.Enqueue(() => OnJoinRoomComplete?.Invoke(GCloudVoiceCompleteCode.GV_ON_JOINROOM_SUCC, roomName, member));
                return 0;
            }

            public override int JoinTeamRoom(string roomName, int msTimeout) { return Join(roomName, GCloudVoiceRole.ANCHOR); }
            public override int JoinNationalRoom(string roomName, GCloudVoiceRole role, int msTimeout) { return Join(roomName, role); }

            public override int QuitRoom(string roomName, int msTimeout)
            {
                int ready = Ready();
                if (ready != 0) return ready;
                if (!rooms.Remove(roomName)) return Code(GCloudVoiceErr.GCLOUD_VOICE_QUIT_ROOMNAME_ERR);
                completions.Enqueue(() => OnQuitRoomComplete?.Invoke(GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC, roomName, 0));
                return 0;
            }

            public override int OpenMic()
            {
                int ready = Ready();
                if (ready != 0) return ready;
                if (rooms.Count == 0) return Code(GCloudVoiceErr.GCLOUD_VOICE_REALTIME_STATE_ERR);
                foreach (var role in rooms.Values) if (role == GCloudVoiceRole.AUDIENCE) return Code(GCloudVoiceErr.GCLOUD_VOICE_OPENMIC_NOTANCHOR_ERR);
                return 0;
            }

            public override int CloseMic() { return Ready(); }
            public override int OpenSpeaker() { int ready = Ready(); return ready != 0 ? ready : rooms.Count == 0 ? Code(GCloudVoiceErr.GCLOUD_VOICE_REALTIME_STATE_ERR) : 0; }
            public override int CloseSpeaker() { return Ready(); }
            public override int SetSpeakerVolume(int vol) { return vol < 0 || vol > 0xffff ? Code(GCloudVoiceErr.GCLOUD_VOICE_PARAM_INVALID) : Ready(); }

            public override int Poll()
            {
                if (paused) return 0;
                while (completions.Count > 0) completions.Dequeue()();
                return 0;
            }
        }
    }
}
