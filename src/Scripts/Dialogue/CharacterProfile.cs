/*
 * Asset holding a speaker's name, portraits, voice clip and font, which DialogueManager reads for
 * each line.
 */
using TMPro;
using UnityEngine;

[CreateAssetMenu(fileName = "New Profile", menuName = "Character Profile")]
public class CharacterProfile : ScriptableObject
{
    public string myName;
    public Sprite portrait;
    public Sprite battlePortrait;

    public AudioClip myVoice;
    public TMP_FontAsset myFont;
}
