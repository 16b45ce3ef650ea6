/*
 * Animates the powerup image: each frame the sprite grows by 10 until its size reaches 1024. While
 * timeLeft is under 0.4, it then holds for 1.5 s, shrinks by 10 per frame and hides the object.
 * Between 0.4 and 3 it blinks instead. OnEnable publishes the static instance and resets the
 * sprite.
 */
using UnityEngine;

public class CrateImage : MonoBehaviour 
{
  public static CrateImage instance = null;
	
  public float timeLeft = 0;
	
  UISprite sprite;
  public bool expandImage = true;
	
  int piscaImagem;
  
  float time = 0;
  int size = 0;

  public void OnEnable()
  {
    instance = this;
    this.sprite = transform.FindChild("Sprite").GetComponent<UISprite>();
    this.sprite.SetDimensions(2,2);
    this.sprite.gameObject.SetActive(true);
    this.timeLeft = 0;
    this.expandImage = true;
  }
	void Start()
	{
    this.sprite = transform.FindChild("Sprite").GetComponent<UISprite>();
    this.sprite.SetDimensions(2,2);
    this.sprite.gameObject.SetActive(true);
    this.timeLeft = 0;
    this.expandImage = true;
  }
	
  void Update () 
  {
    // Growth stops after size 1020 is applied, leaving size at 1030 for the shrink.
    if (this.expandImage == true && size < 1024)
    {
      this.sprite.SetDimensions (size,size);
      size += 10;
      return;
    }
    this.expandImage = false;
    if (timeLeft < 0.4f)
    {
      if (time == 0)
      {
	time = Time.time;
      }
	
      if ((Time.time - time) > 1.5f)
      {
	this.sprite.SetDimensions (size, size);
	size -= 10;
	// Once the size drops below zero, the object is hidden and size and time are reset, so the
	// next enable grows from 0 again.
	if (size < 0)
	{
	  transform.gameObject.SetActive(false);
	  size = 0;
	  time = 0;
	}
      }
    } else {
      if (timeLeft < 3.0f)
      {
	this.piscaImagem++;
	// The sprite toggles every 20 frames.
	if (this.piscaImagem == 20)
	{
	  if (this.sprite.gameObject.activeSelf == true)
	  {
	    this.sprite.gameObject.SetActive(false);
	  } else {
	    this.sprite.gameObject.SetActive(true);
	  }
	  this.piscaImagem = 0;
	}
      }
    }
  }		
}
