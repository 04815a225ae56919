/*
 * On any key or mouse press it runs a TeaTime sequence: it plays the welcome sound, fades the
 * audio, darkens whiteboard toward black over 5 seconds and then loads Temple.
 */
using UnityEngine;
using UnityEngine.UI;
using obvavan.TeaTime;

public class PressAnyKeyStuff : MonoBehaviour 
{
	public Image whiteboard;
	
	
	
	public void OnGUI()
	{
		if( Event.current.type == EventType.KeyDown  || Event.current.type == EventType.MouseDown)
		{
			KeyPressedEventHandler();
		}
	}
	
	private void KeyPressedEventHandler()
	{
		this.tt("PressAnyKey")
			.Add(() => {
				Sounds.g.PlayWelcome();
				Sounds.g.Fade(0, 5.0f);
			})
			.Loop(5.0f,t => {
				whiteboard.color = Color.Lerp(whiteboard.color, Color.black, t.deltaTime);
			})
			.Add(()=>{
				Application.LoadLevel("Temple");
			})
				.Add(int.MaxValue)
				.Wait();

	}
}
