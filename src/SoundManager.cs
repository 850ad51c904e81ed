/*
 * Holds the game's audio sources in a singleton reached through Instance; a second copy destroys
 * its own GameObject.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

  public static SoundManager Instance = null;

  public AudioSource sunBG;
  public AudioSource kick;
  public AudioSource net;
  public AudioSource target;
  public AudioSource targetCracked;
  public AudioSource star;
  public AudioSource miss;
  public AudioSource goalkeeper;
  public AudioSource bounce;
  public AudioSource click;
  public AudioSource gift;
  public AudioSource noGift;

  void Awake()
  {
    if (Instance == null)
    {
      Instance = this;
    }
    else
    {
      if (Instance != null)
      {
        Destroy(gameObject);
      }
    }
  }

  /// <summary>
  /// Music and effects toggle on their own: music mutes only sunBG, and sound mutes the eleven
  /// effect sources. Each call sets every source, so repeating it is harmless.
  /// </summary>
  public void SetUpMusicAndSound(bool music, bool sound)
  {
    if (music)
    {
      sunBG.mute = false;
    }
    else
    {
      sunBG.mute = true;
    }

    if (sound)
    {
      kick.mute = false;
      net.mute = false;
      target.mute = false;
      targetCracked.mute = false;
      star.mute = false;
      miss.mute = false;
      goalkeeper.mute = false;
      bounce.mute = false;
      click.mute = false;
      gift.mute = false;
      noGift.mute = false;
    }
    else
    {
      kick.mute = true;
      net.mute = true;
      target.mute = true;
      targetCracked.mute = true;
      star.mute = true;
      miss.mute = true;
      goalkeeper.mute = true;
      bounce.mute = true;
      click.mute = true;
      gift.mute = true;
      noGift.mute = true;
    }
  }
}
