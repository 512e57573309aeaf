/*
 * Plays game audio through five AudioSources it adds to its own object in Awake: looping BGM,
 * sound effects, piece sounds, jingles and voice. Sounds on different sources overlap, while a new
 * sound on the same source cuts off the one before. Clips come from Resources by paths built from
 * a number padded to three digits, or from two-digit pairs for the voice lines. Other code reaches
 * it through the static m_pYomiSound, set to the last awakened instance. Every voice method,
 * including the clip list, shares one source, and the fade-outs lower its volume over FADE_TIME
 * before stopping.
 */
using System.Collections;
using UnityEngine;
using Game;

/// <summary>
/// 音の再生（BGM、SE、駒音、ジングル、声）。GameEngine.WSD_* の番号のクリップを Resources から読み込む。
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager m_pYomiSound;

    private const float FADE_TIME = 0.5f;

    private AudioSource m_bgm;          // BGM
    private AudioSource m_se;           // SE
    private AudioSource m_koma;         // 駒音
    private AudioSource m_jingle;       // 開始・勝ち・負け・引き分け
    private AudioSource m_voice;        // タイトル・メニュー・道場・ペアの声、読み上げ

    private int m_nBGMIndex = -1;
    private Coroutine m_list;           // 読み上げ中のクリップ列

    void Awake()
    {
        m_pYomiSound = this;
        m_bgm = gameObject.AddComponent<AudioSource>();
        m_bgm.loop = true;
        m_se = gameObject.AddComponent<AudioSource>();
        m_koma = gameObject.AddComponent<AudioSource>();
        m_jingle = gameObject.AddComponent<AudioSource>();
        m_voice = gameObject.AddComponent<AudioSource>();
    }

    private void Play(AudioSource source, string path)
    {
        // Resources.Load gives null for a missing path, and the as cast gives null for an asset
        // that is not a clip; either way the source is left with no clip.
        Play(source, Resources.Load(path) as AudioClip);
    }

    private void Play(AudioSource source, AudioClip clip)
    {
        // The clip is swapped only after Stop, so the previous sound on this source is cut off
        // instead of being replaced mid-play.
        source.Stop();
        source.clip = clip;
        source.Play();
    }

    private static bool IsJingle(int index)
    {
        // The range includes both ends, so WSD_START, WSD_DRAW and every number between them count
        // as jingles.
        return index >= GameEngine.WSD_START && index <= GameEngine.WSD_DRAW;
    }

    public void PlayBGM(int index)
    {
        // A repeat of the playing track keeps it going without restarting it. After StopBGM the
        // index is -1 and isPlaying is false, so the same number starts again.
        if (index == m_nBGMIndex && m_bgm.isPlaying)
        {
            return;
        }
        m_nBGMIndex = index;
        // For example, index 7 loads Sound/BGM/WSD_DATA_007.
        Play(m_bgm, "Sound/BGM/WSD_DATA_" + index.ToString("D3"));
    }

    public void StopBGM()
    {
        m_bgm.Stop();
        m_nBGMIndex = -1;
    }

    public int GetBGMIndex()
    {
        return m_nBGMIndex;
    }

    public void PlaySE(int index)
    {
        // Jingles get their own source, so StopSE leaves them playing and FadeOutJingle fades only
        // them.
        Play(IsJingle(index) ? m_jingle : m_se, "Sound/SE/WSD_DATA_" + index.ToString("D3"));
    }

    public void StopSE()
    {
        m_se.Stop();
    }

    public void PlayKoma(int index)
    {
        Play(m_koma, "Sound/SE/WSD_DATA_" + index.ToString("D3"));
    }

    public void FadeOutJingle()
    {
        StartCoroutine(FadeOut(m_jingle));
    }

    public void PlayTitleAudio()
    {
        Play(m_voice, "Sound/Voice/WSD_VOICE_TITLE");
    }

    public void FadeOutTitleAudio()
    {
        // This fades whatever clip is on the voice source, as FadeOutMenuAudio does, not only the
        // title voice.
        StartCoroutine(FadeOut(m_voice));
    }

    public void PlayMenuAudio()
    {
        Play(m_voice, "Sound/Voice/WSD_VOICE_MENU");
    }

    public void FadeOutMenuAudio()
    {
        StartCoroutine(FadeOut(m_voice));
    }

    // 道場の台詞（g_sz_dojo_talk[7, nTextCol, nRand]）の声
    public void PlayDojo(int nTextCol, int nRand)
    {
        // For example, nTextCol 3 and nRand 12 give Sound/Voice/WSD_DOJO_03_12.
        Play(m_voice, "Sound/Voice/WSD_DOJO_" + nTextCol.ToString("D2") + "_" + nRand.ToString("D2"));
    }

    // ペアの台詞（g_sz_pair_talk[7, id, id2]）の声
    public void PlayPairFriend(int id, int id2)
    {
        Play(m_voice, "Sound/Voice/WSD_PAIR_FRIEND_" + id.ToString("D2") + "_" + id2.ToString("D2"));
    }

    // ペアの台詞（g_sz_pair_talk[8, id, id2]）の声
    public void PlayPairPlayer(int id, int id2)
    {
        Play(m_voice, "Sound/Voice/WSD_PAIR_PLAYER_" + id.ToString("D2") + "_" + id2.ToString("D2"));
    }

    // 読み上げ：クリップを順に鳴らす
    public void PlaySoundList(AudioClip[] clips)
    {
        // Stopping first keeps two lists from taking turns on the one voice source.
        StopSoundList();
        m_list = StartCoroutine(SoundList(clips));
    }

    private IEnumerator SoundList(AudioClip[] clips)
    {
        foreach (AudioClip clip in clips)
        {
            Play(m_voice, clip);
            // If another voice call replaces the clip during the list, the loop waits for that
            // clip to end and then goes on with the next one.
            while (m_voice.isPlaying)
            {
                yield return null;
            }
        }
    }

    public void StopSoundList()
    {
        StopCoroutine(m_list);
        m_voice.Stop();
    }

    public bool IsSoundListPlay()
    {
        // This is true for any clip on the voice source, including the single voice lines, not
        // only for a list.
        return m_voice.isPlaying;
    }

    // 音量を下げてから止める。途中で別の音に替わったらそのまま鳴らす
    private IEnumerator FadeOut(AudioSource source)
    {
        AudioClip clip = source.clip;
        // The fade ends after FADE_TIME, when the clip is replaced, or when the sound stops. For
        // example, at t = 0.25 the volume is 1 - 0.25 / 0.5 = 0.5.
        for (float t = 0f; t < FADE_TIME && source.clip == clip && source.isPlaying; t += Time.deltaTime)
        {
            source.volume = 1f - t / FADE_TIME;
            yield return null;
        }
        // A clip that was swapped in during the fade keeps playing, and the volume goes back to 1
        // in both cases so the next sound is not left quiet.
        if (source.clip == clip)
        {
            source.Stop();
        }
        source.volume = 1f;
    }
}
