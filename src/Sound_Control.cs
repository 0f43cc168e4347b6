/*
 * Plays all game audio through fixed AudioSource slots: a rotating pool for effects, two music
 * sources that cross-fade, a loop source and a one-shot source. Clips load lazily from Resources,
 * using the Re_Sound value as an index into the path table, and are then cached. Update advances
 * the music cross-fade and the loop fades each frame. The music and effect switches in the saved
 * options gate every play call. The static isClosedMusic flag carries the global on/off state
 * across scene loads.
 */
using UnityEngine;

/* -----------------------------------------------------------
파일명	: Sound_Control.cs
설명	: 효과음과 배경음악을 제어하는 스크립트
----------------------------------------------------------- */

public class Sound_Control : MonoBehaviour {

	public AudioSource[] audio_effect; //효과음 리스트
	public AudioSource audio_music; //배경 음악
	public AudioSource audio_music2; //배경 음악
	public AudioSource audio_loop; //반복 음악
	
	public AudioSource audio_oneshot; //공용 음악
	
	/// <summary>
	/// Always refers to whichever of audio_music and audio_music2 is current. FadeBgm starts the
	/// next track on the other source, and Update swaps the two when the fade ends.
	/// </summary>
	private AudioSource audio_music_main; //배경 음악
	int audio_index; //효과음 인덱스
	int audio_Maxindex; //효과음 인덱스 MAX 수
	
	// Loop Volume
	private float audio_loop_volume = 1.0f;
	private float audio_loop_volume_fade_time;

	private bool _fadeInLoop;
	private bool _fadeOutLoop;

	private AudioClip[] audio_clips;
	
	private float _fadeTime;
	private float _fadeDeltaTime;
	private bool _fadeBgm;

	// 일단, 임시로.
	public bool _testSoundList;

	/// <summary>
	/// Each Re_Sound value picks the entry at its numeric position. The cache and loops are sized by
	/// Re_Sound.SOUND_MAX, which must equal this table's length.
	/// </summary>
	private string[] _audioClipNames = {
		"sound/bgm_menu",
		"sound/bgm_gameover",
		"sound/bgm_ingame2",
		"sound/bgm_ingame2",
		"sound/bgm_title",
		"sound/bgm_dungeon",
		"sound/eff_ice",
		"sound/eff_wood",
		"sound/eff_coin",
		"sound/eff_npc",
		"sound/eff_ball",
		"sound/eff_triger",
		"sound/eff_cannon",
		"sound/eff_bomb",
		"sound/eff_button",
		"sound/eff_levelup",
		"sound/eff_mission",
		"sound/eff_jump",
		"sound/eff_number",
		"sound/eff_newrecord",
		"sound/eff_meteo",
		"sound/eff_alert",
		"sound/eff_bokjoo",
		"sound/eff_warf",
		"sound/eff_result",
		"sound/eff_revival",
		"sound/eff_star",
		"sound/eff_hak",
		"sound/eff_jara",
		"sound/eff_tiger",
		"sound/eff_ager",
		"sound/eff_dragon",
		"sound/voi_ready",
		"sound/voi_start"
	};
	
	/// <summary>
	/// Static, so it outlives scene changes. Awake reads it to start a new instance silent or at
	/// full volume, and Play_SoundOn and Play_SoundOff set it.
	/// </summary>
	static bool isClosedMusic = false; // 했다가 간 적 있으면

	public void Clear()
	{
		for( int i = 0; i < (int)Re_Sound.SOUND_MAX; ++i )
		{
			audio_clips[i] = null;
		}
	}

	~Sound_Control()
	{
		Clear();
	}

	void Awake () {
					
		audio_index = 0;
		audio_Maxindex = audio_effect.Length;
		
		// Only the first instance to wake registers itself; a later one does not replace
		// BaseGame.sound.
		if (BaseGame.sound == null)
			BaseGame.sound = GetComponent <Sound_Control> ();
		
		//오브젝트들을 찾지 못한 오브젝트들을 설정한다.
		for (int i = 0; i < audio_effect.Length; i++) {
			// Empty slots fall back to this object's own AudioSource, so several slots may end up
			// sharing one source.
			if (!audio_effect[i] && GetComponent <AudioSource> ()) {
				audio_effect[i] = GetComponent <AudioSource> ();
			}	
		}
		
		if (!audio_music && GetComponent <AudioSource> ()) {
			audio_music = GetComponent <AudioSource> ();	
		}

		if (!audio_music2 && GetComponent <AudioSource> ()) { //audio_music2가 설정되지 않았으면
			audio_music2 = GetComponent <AudioSource> (); //본인의 AudioSource를 연결한다.
		}
		if( isClosedMusic == true )
		{
			for (int i = 0; i < audio_effect.Length; i++) {
				audio_effect[i].volume = 0.0f;
			}
			audio_music.volume = 0.0f;
			audio_music2.volume = 0.0f;
			
			audio_loop.volume = 0.0f;
			
			audio_oneshot.volume = 0.0f;
		}
		else
		{
			for (int i = 0; i < audio_effect.Length; i++) {
				audio_effect[i].volume = 1.0f;
			}
			audio_music.volume = 1.0f;
			audio_music2.volume = 1.0f;
			
			audio_loop.volume = 1.0f;
			
			audio_oneshot.volume = 1.0f;		
		}
		audio_music_main = audio_music;
		
		audio_clips = new AudioClip[(int)Re_Sound.SOUND_MAX];
		for( int i = 0; i < (int)Re_Sound.SOUND_MAX; ++i )
		{
			audio_clips[i] = null;
		}

		// 테스트 코드
		if( _testSoundList == true )
		{
			// Only checks that each path loads, stopping at the first missing one; nothing is
			// stored in the cache.
			for( int i = 0; i < (int)Re_Sound.SOUND_MAX; ++i )
			{
				if( Resources.Load( _audioClipNames[i] ) == null )
				{
					break;
				}
			}
		}
	}
	
	void Start () {
		if (BaseGame.soundOnOff) {
			Play_SoundOn ();
		} else {
			Play_SoundOff();
		}
	}
	
	void Update () {
		_FadeIn_Loop ();
		_FadeOut_Loop ();

		if( _fadeBgm == true )
		{
			_fadeDeltaTime += Time.deltaTime;
			// Progress is linear. With a fadeTime of 2 s, after 0.5 s delta is 0.25, so the old
			// source plays at 0.75 and the new one at 0.25. A zero fadeTime gives infinity, which
			// the clamp turns into an instant switch.
			float delta = _fadeDeltaTime / _fadeTime;

			if( delta >= 1.0f )
			{
				delta = 1.0f;
				_fadeBgm = false;
			}

			if( audio_music_main == audio_music )
			{
				audio_music.volume = 1.0f - delta;
				audio_music2.volume = delta;
			}
			else
			{
				audio_music2.volume = 1.0f - delta;
				audio_music.volume = delta;
			}

			if( _fadeBgm == false )
			{
				if( audio_music_main == audio_music )
				{
					audio_music_main = audio_music2;
					audio_music.Stop();
				}
				else
				{
					audio_music_main = audio_music;
					audio_music2.Stop();
				}
			}
		}
	}

	public AudioClip GetAudioClip(int index)
	{
		// Loads a clip on first request and caches it. A path with no clip stays null and is
		// loaded again on every request.
		if( audio_clips[index] == null )
		{
			audio_clips[index] = Resources.Load( _audioClipNames[index] ) as AudioClip;
		}
		return audio_clips[index];
	}

	/// <summary>
	/// Sets the other source to zero and starts nextBgm on it, and Update then crosses the volumes.
	/// If the music option is off, nothing starts, but the fade still lowers and stops the current
	/// track.
	/// </summary>
	public void FadeBgm( float fadeTime, Re_Sound nextBgm )
	{
		_fadeTime = fadeTime;
		_fadeDeltaTime = 0.0f;
		_fadeBgm = true;

		if( audio_music_main == audio_music )
		{
			audio_music2.volume = 0.0f;
			Play_Music( nextBgm, true, audio_music2 );
		}
		else
		{
			audio_music.volume = 0.0f;
			Play_Music( nextBgm, true, audio_music );
		}
	}
	
	public void Play_Sound(Re_Sound _index, int _audioindex, bool _isloop)
	{
		AudioClip audioClip = GetAudioClip( (int)_index );

		// The clip is loaded even when effects are off.
		if (SaveLoad.instance.Get_Data ().option[(int)OPTION_STATE.EFFECT]) {

			audio_effect[_audioindex].loop = _isloop;

			audio_effect[_audioindex].clip = audioClip;
			audio_effect[_audioindex].Play();
		}
	}

	public void Play_OneShot(Re_Sound _index)
	{
		AudioClip audioClip = GetAudioClip( (int)_index );

		if (SaveLoad.instance.Get_Data ().option[(int)OPTION_STATE.EFFECT]) {
			audio_oneshot.PlayOneShot(audioClip);
		}
	}
	
	/* -----------------------------------------------------------
	함수명	: Play_MultySound ()
	인수	: _index 연주될 소리 번호
	기능	: 다수의 개체 들이 사용하는 소리를 한대로 정리해서 조절 할수 있음
	----------------------------------------------------------- */
	public void Play_MultySound (Re_Sound _index) {
		// Cycles through the effect sources so overlapping sounds each get their own source. With
		// 4 sources, calls use slots 0, 1, 2, 3, 0 and so on, and a reused slot cuts off its older
		// sound.
		Play_Sound (_index, audio_index, false);
		audio_index ++;
		if (audio_index > audio_Maxindex - 1)
		{
			audio_index = 0;
		}
	}
	
	void Play_Music(Re_Sound _index, bool _isloop, AudioSource source)
	{
		if (SaveLoad.instance.Get_Data ().option[(int)OPTION_STATE.SOUND]) {
			AudioClip audioClip = GetAudioClip( (int)_index );

			source.loop = _isloop;
			source.clip = audioClip;
			source.Play();
		}
	}

	public void Play_Music(Re_Sound _index, bool _isloop )
	{
		Play_Music( _index, _isloop, audio_music_main );
	}
	
	public bool Play_MusicIsPlaying() {
		if (audio_music_main.isPlaying) {
			return true;
		}
		return false;
	}
	
	public bool Play_MusicIsPlaying(Re_Sound _index)
	{	
		AudioClip audioClip = GetAudioClip( (int)_index );

		if (audio_music_main.isPlaying && audio_music_main.clip == audioClip)
		{
			return true;
		}
		return false;
	}
	
	/* -----------------------------------------------------------
	함수명	: Play_Loop ()
	기능	: 반복 되는 소리
	----------------------------------------------------------- */
	public void Play_Loop (Re_Sound _index) {
		if (SaveLoad.instance.Get_Data ().option[(int)OPTION_STATE.SOUND]) {
			Play_Music (_index, true, audio_loop);
		}
	}
	
	public void Stop_Loop () {
		audio_loop.Stop ();
	}

	public bool Play_LoopPlaying(Re_Sound _index)
	{	
		AudioClip audioClip = GetAudioClip( (int)_index );

		if (audio_loop.isPlaying && audio_loop.clip == audioClip)
		{
			return true;
		}
		return false;
	}
	
	public void FadeIn_Loop()
	{
		// The fade starts from the current volume and only begins if the loop is playing;
		// otherwise the flags keep their values.
		audio_loop_volume = audio_loop.volume;
		audio_loop_volume_fade_time = 0.0f;
		if(audio_loop.isPlaying == true)
		{
			_fadeOutLoop = false;
			_fadeInLoop = true;
		}
	}
	
	public void FadeOut_Loop()
	{
		audio_loop_volume = audio_loop.volume;
		audio_loop_volume_fade_time = 0.0f;
		if(audio_loop.isPlaying == true)
		{
			_fadeOutLoop = true;
			_fadeInLoop = false;
		}
	}
	
	void _FadeOut_Loop() {
		if( _fadeOutLoop == false ) return;
		
		audio_loop_volume_fade_time += Time.deltaTime;
		// The Lerp parameter is elapsed seconds, so a fade always finishes in one second. Starting
		// from 0.6, the volume is 0.3 half a second later.
		audio_loop.volume = Mathf.Lerp(audio_loop_volume, 0.0f, audio_loop_volume_fade_time);

		if(audio_loop.volume <= 0.0f) {
			_fadeOutLoop = false;
		}
	}
	
	void _FadeIn_Loop() {
		if( _fadeInLoop == false ) return;
		
		audio_loop_volume_fade_time += Time.deltaTime;
		audio_loop.volume = Mathf.Lerp(audio_loop_volume, 1.0f, audio_loop_volume_fade_time);

		if(audio_loop.volume >= 1.0f) {
			_fadeInLoop = false;
		}
	}
	
	/* -----------------------------------------------------------
	함수명	: Play_SoundOn ()
	기능	: 사운드를 키거나 끔
	----------------------------------------------------------- */
	public void Play_SoundOn () {
		// Restores full volume everywhere but restarts nothing that Play_SoundOff stopped.
		audio_music_main.volume = 1.0f;		
		audio_loop.volume = 1.0f;
		audio_music.volume = 1.0f;
		audio_music2.volume = 1.0f;
		audio_oneshot.volume = 1.0f;
		for (int i = 0; i < audio_effect.Length; i++) {
			audio_effect[i].volume = 1.0f;
		}
		isClosedMusic = false;
	}
	
	public void Play_SoundOff () {
		// Only effects are stopped; music and the loop keep playing silently at zero volume.
		Stop_Sound ();

		audio_music_main.volume = 0.0f;		

		audio_loop.volume = 0.0f;
		audio_music.volume = 0.0f;
		audio_music2.volume = 0.0f;
		audio_oneshot.volume = 0.0f;
		for (int i = 0; i < audio_effect.Length; i++) {
			audio_effect[i].volume = 0.0f;
		}
		isClosedMusic = true;
	}
	
	public void Stop_Sound () {
		for (int i = 0; i < audio_effect.Length; i++) {
			audio_effect[i].Stop();
		}
	}
	
	public void Stop_Sound (int _index) {
		audio_effect[_index].Stop();
	}
	
	public void Stop_Music () {
		audio_music_main.Stop ();
	}

	public void Pause_Play() {
		for (int i = 0; i < audio_effect.Length; i++) {
			audio_effect[i].Pause ();
		}
		audio_music_main.Pause ();
	}

	public void Pause_MainPlay() {
		// Mutes the main music instead of pausing it, so its position keeps advancing.
		// Reaume_MainPlay restores the volume only when both the global switch and the music
		// option are on.
		if (SaveLoad.instance.Get_Data ().option[(int)OPTION_STATE.SOUND]) {
			audio_music_main.volume = 0.0f;
		}
	}
	
	public void Reaume_MainPlay() {
		if( BaseGame.soundOnOff == true &&
			SaveLoad.instance.Get_Data ().option[(int)OPTION_STATE.SOUND] == true ) {
			audio_music_main.volume = 1.0f;
		}
	}

	public void Stop_ALLPlay() {
		for (int i = 0; i < audio_effect.Length; i++) {
			audio_effect[i].Stop();
		}
		audio_music_main.Stop();
	}
}
