/*
 * Wraps one GCloudVoice engine behind a shared, lazily created instance so game code can set up
 * real-time voice, join and leave rooms, and control mic, speaker and volume. Setup runs GetEngine
 * first, then SetAppInfo, which initialises the engine and attaches join and quit handlers that
 * pass their results to Lua functions. When no engine is held, as in the editor, every engine call
 * returns without doing anything. Room and device calls cast the engine's integer result to
 * GCloudVoiceErr, log it and hand it to CheckError, which logs known failures and reports any
 * non-success code to ApmLogger.
 */
using UnityEngine;
using gcloud_voice;
using Zero.ZeroEngine.Base;
using Zero.Game.Consts;

namespace GCloud.Voice
{
    public class GCloudVoiceProxy
    {
        /// <summary>
        /// Null until GetEngine succeeds; every method that touches it checks for null first and
        /// quietly returns.
        /// </summary>
        private IGCloudVoice m_voiceengine;

        /// <summary>
        /// Passed as the timeout argument to every join and quit call.
        /// </summary>
        private int TIME_OUT_COUNT = 15000;
        
        private static GCloudVoiceProxy _instance;
        /// <summary>
        /// Created on first access and reused after that, so all callers share the same engine
        /// reference.
        /// </summary>
        public static GCloudVoiceProxy instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GCloudVoiceProxy();
                }
                return _instance;
            }
        }

        public void GetEngine()
        {
            // In the editor no engine is fetched, which leaves m_voiceengine null and turns every
            // later engine call into a no-op.
            if (GameDefine.UNITY_EDITOR) return;
            m_voiceengine = GCloudVoice.GetEngine();
            if (null == m_voiceengine)
            {
                XLogger.Error("##############腾讯实时语音 GetEngine null!!!");
            }
        }

        public void SetAppInfo(string appID, string appKey, string openID)
        {
            if (m_voiceengine == null)
                return;
            // The engine returns an int; the cast allows comparison with GCLOUD_VOICE_SUCC. On
            // failure both Init and the handler registration below are skipped.
            GCloudVoiceErr err = (GCloudVoiceErr)m_voiceengine.SetAppInfo(appID, appKey, openID);
            if (err != GCloudVoiceErr.GCLOUD_VOICE_SUCC)
            {
                XLogger.Error("##############腾讯实时语音 SetAppInfo Error!!! code:{0}", err);
                return;
            }
            // Init runs only after the app info is accepted, and the room handlers are attached
            // right after it.
            m_voiceengine.Init();

            #region Init之后的回调

            // Sends 1 or 0 plus the room name to the Lua VoiceModel.OnJoinRoomComplete; memberID
            // is only logged. Success and failure each send their own ApmLogger code.
            m_voiceengine.OnJoinRoomComplete += delegate (IGCloudVoice.GCloudVoiceCompleteCode code, string roomName, int memberID)
            {
                XLogger.Warning("##############腾讯实时语音  OnJoinRoomComplete ret=" + code + " roomName:" + roomName + " memberID:" + memberID);
                if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_JOINROOM_SUCC)
                {
                    XLogger.Warning("##############腾讯实时语音  加入房间成功");
                    LuaScriptMgr.Instance.CallLuaFunction("VoiceModel.OnJoinRoomComplete", 1, roomName);
                    Zero.Utils.ApmLogger.Error(1315, "腾讯实时语音加入房间成功!");
                }
                else
                {
                    XLogger.Warning("##############腾讯实时语音  加入房间失败，code:{0}", code);
                    LuaScriptMgr.Instance.CallLuaFunction("VoiceModel.OnJoinRoomComplete", 0, roomName);
                    Zero.Utils.ApmLogger.Error(1316, string.Format("腾讯实时语音加入房间失败，code:{0}", code));
                }
            };

            // Same pattern as the join handler, except that the Lua OnQuitRoomComplete receives
            // only the 1 or 0 flag, not the room name.
            m_voiceengine.OnQuitRoomComplete += delegate (IGCloudVoice.GCloudVoiceCompleteCode code, string roomName, int memberID)
            {
                XLogger.Warning("##############腾讯实时语音  OnQuitRoomComplete ret=" + code + " roomName:" + roomName + " memberID:" + memberID);
                if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC)
                {
                    XLogger.Warning("##############腾讯实时语音  退出房间成功");
                    LuaScriptMgr.Instance.CallLuaFunction("VoiceModel.OnQuitRoomComplete", 1);
                    Zero.Utils.ApmLogger.Error(1317, "腾讯实时语音退出房间成功!");
                }
                else
                {
                    XLogger.Warning("##############腾讯实时语音  退出房间失败，code:{0}", code);
                    LuaScriptMgr.Instance.CallLuaFunction("VoiceModel.OnQuitRoomComplete", 0);
                    Zero.Utils.ApmLogger.Error(1318, string.Format("腾讯实时语音退出房间失败，code:{0}", code));
                }
            };
            #endregion
        }

        public void SetMode(int mode)
        {
            if (m_voiceengine == null)
                return;
            // 0 selects RealTime, 1 Messages and 2 Translation; any other value leaves the
            // engine's mode unchanged.
            switch (mode)
            {
                case 0:
                    m_voiceengine.SetMode(GCloudVoiceMode.RealTime);
                    break;
                case 1:
                    m_voiceengine.SetMode(GCloudVoiceMode.Messages);
                    break;
                case 2:
                    m_voiceengine.SetMode(GCloudVoiceMode.Translation);
                    break;
            }
        }
        
        public void Pause(bool pauseStatus)
        {
            if (m_voiceengine == null)
                return;
            // true pauses the engine and false resumes it.
            if (pauseStatus)
            {
                m_voiceengine.Pause();
            }
            else
            {
                m_voiceengine.Resume();
            }
        }

        public void JoinTeamRoom(string roomName)
        {
            if (m_voiceengine == null)
                return;
            // This code only covers the request itself; the final join result is reported
            // separately through the OnJoinRoomComplete handler.
            GCloudVoiceErr code = (GCloudVoiceErr)m_voiceengine.JoinTeamRoom(roomName, TIME_OUT_COUNT);
            XLogger.Warning("##########腾讯实时语音 JoinTeamRoom roomName:{0}", roomName);
            CheckError(code, GCloudVoiceErrType.GCLOUD_VOICE_JOIN_TEAM_ROOM);
        }

        public void JoinNationalRoom(string roomName, int roleType)
        {
            if (m_voiceengine == null)
                return;
            GCloudVoiceErr code;
            // Only roleType 1 joins as ANCHOR; any other value, such as 0 or 2, joins as AUDIENCE,
            // and CheckError's log describes OpenMic failing with
            // GCLOUD_VOICE_OPENMIC_NOTANCHOR_ERR in that role.
            if (roleType == 1)
            {
                code = (GCloudVoiceErr)m_voiceengine.JoinNationalRoom(roomName, GCloudVoiceRole.ANCHOR, TIME_OUT_COUNT);
            }
            else
            {
                code = (GCloudVoiceErr)m_voiceengine.JoinNationalRoom(roomName, GCloudVoiceRole.AUDIENCE, TIME_OUT_COUNT);
            }
            XLogger.Warning("##########腾讯实时语音 JoinNationalRoom roomName:{0},roleType:{1}", roomName, roleType);
            CheckError(code, GCloudVoiceErrType.GCLOUD_VOICE_JOIN_NATIONAL_ROOM);
        }

        public void QuitRoom(string roomName)
        {
            if (m_voiceengine == null)
                return;
            GCloudVoiceErr code = (GCloudVoiceErr)m_voiceengine.QuitRoom(roomName, TIME_OUT_COUNT);
            XLogger.Warning("##########腾讯实时语音 QuitRoom roomName:{0}", roomName);
            CheckError(code, GCloudVoiceErrType.GCLOUD_VOICE_QUIT_ROOM);
        }

        public void OpenMic()
        {
            if (m_voiceengine == null)
                return;
            GCloudVoiceErr code = (GCloudVoiceErr)m_voiceengine.OpenMic();
            XLogger.Warning("##########腾讯实时语音 OpenMic code:{0}", code);
            CheckError(code, GCloudVoiceErrType.GCLOUD_VOICE_OPEN_MIC);
        }

        public void CloseMic()
        {
            if (m_voiceengine == null)
                return;
            GCloudVoiceErr code = (GCloudVoiceErr)m_voiceengine.CloseMic();
            XLogger.Warning("##########腾讯实时语音 CloseMic code:{0}", code);
            CheckError(code, GCloudVoiceErrType.GCLOUD_VOICE_CLOSE_MIC);
        }

        public void OpenSpeaker()
        {
            if (m_voiceengine == null)
                return;
            GCloudVoiceErr code = (GCloudVoiceErr)m_voiceengine.OpenSpeaker();
            XLogger.Warning("##########腾讯实时语音 OpenSpeaker code:{0}", code);
            CheckError(code, GCloudVoiceErrType.GCLOUD_VOICE_OPEN_SPEAKER);
        }

        public void CloseSpeaker()
        {
            if (m_voiceengine == null)
                return;
            GCloudVoiceErr code = (GCloudVoiceErr)m_voiceengine.CloseSpeaker();
            XLogger.Warning("##########腾讯实时语音 CloseSpeaker code:{0}", code);
            CheckError(code, GCloudVoiceErrType.GCLOUD_VOICE_CLOSE_SPEAKER);
        }

        public void SetSpeakerVolume(int vol)
        {
            if (m_voiceengine == null)
                return;
            // vol is passed straight to the engine with no range check here.
            GCloudVoiceErr code = (GCloudVoiceErr)m_voiceengine.SetSpeakerVolume(vol);
            XLogger.Warning("##########腾讯实时语音 SetSpeakerVolume vol:{0},code:{1}", vol, code);
            CheckError(code, GCloudVoiceErrType.GCLOUD_VOICE_SET_SPEAKER_VOLUME);
        }

        public void Poll()
        {
            if (m_voiceengine == null)
                return;
            // Only forwards to the engine; there is no result to check.
            m_voiceengine.Poll();
        }

        /// <summary>
        /// Receives a cast engine result and the operation it came from. The switch adds a specific
        /// log for six known codes only; every non-success code, listed or not, is then reported
        /// with errType. For example, OpenMic returning GCLOUD_VOICE_PERMISSION_MIC_ERR produces
        /// the permission log plus one APM report.
        /// </summary>
        public void CheckError(GCloudVoiceErr code, GCloudVoiceErrType errType)
        {
            switch (code)
            {
                case GCloudVoiceErr.GCLOUD_VOICE_NEED_INIT:
                    XLogger.Error("##########腾讯实时语音 需要先调用Init进行初始化");
                    break;
                case GCloudVoiceErr.GCLOUD_VOICE_MODE_STATE_ERR:
                    XLogger.Error("##########腾讯实时语音 当前不是实时语音模式");
                    break;
                case GCloudVoiceErr.GCLOUD_VOICE_REALTIME_STATE_ERR:
                    XLogger.Error("##########腾讯实时语音 实时语音状态不对！");
                    break;
                case GCloudVoiceErr.GCLOUD_VOICE_PARAM_INVALID:
                    XLogger.Error("##########腾讯实时语音 传入参数不对，比如房间名为空或者超长");
                    break;
                case GCloudVoiceErr.GCLOUD_VOICE_OPENMIC_NOTANCHOR_ERR:
                    XLogger.Error("##########腾讯实时语音 当前以听众身份加入的大房间，不能开麦");
                    break;
                case GCloudVoiceErr.GCLOUD_VOICE_PERMISSION_MIC_ERR:
                    XLogger.Error("##########腾讯实时语音 麦克风权限错误！");
                    break;
                default:
                    break;
            }
            // Success is the only code that skips the report.
            if (code != GCloudVoiceErr.GCLOUD_VOICE_SUCC)
            {
                Zero.Utils.ApmLogger.Error(1323, string.Format("实时语音报错了，报错类型:{0},错误码code:{1}", errType, code));
            }
        }
    }
}
