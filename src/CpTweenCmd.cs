/*
 * Runs UI tweens, activation, sprite, texture, label, fade, transform and sound changes either at
 * once or after a delay. Each static entry point takes the immediate path when the delay is
 * exactly zero. Otherwise it builds a TWEEN_CMD and appends it to the queue of a CpTweenCmd
 * component on a host object, adding that component if needed. Update on that host adds frame time
 * to each queued command, and ProcCmd runs a command once its delay has passed, after which the
 * command is removed from the queue.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The component itself only holds and drains the pending command queue; the static helpers are the
/// way commands get in, and any host keeps at most one instance because every helper reuses an
/// existing component before adding a new one.
/// </summary>
public class CpTweenCmd : IgnoreTimeScale
{
	/// <summary>
	/// Pending commands in the order they were added; Update may remove several entries in one
	/// frame.
	/// </summary>
	List<TWEEN_CMD>	m_CmdList	= new List<TWEEN_CMD>();

	public CpTweenCmd()
	{
	}
	/// <summary>
	/// With no delay the tween starts now via TweenPosition.Begin; with a delay, the target,
	/// duration, end position, method and style are stored for ProcCmd to replay later.
	/// </summary>
	public static void Position( GameObject dest, float fDuration, Vector3 pos, float fDelay = 0, UITweener.Method method = UITweener.Method.Linear, UITweener.Style style = UITweener.Style.Once, bool ignoreTime = false )
	{
		// Only an exact zero counts as immediate; a negative delay is queued and fires on the
		// first Update.
		if( fDelay == 0 )
		{
			TweenPosition	obj = TweenPosition.Begin( dest, fDuration, pos );
			obj.method	= method;
			obj.style	= style;
			return;
		}

		// Reuse the host's component if it has one, so all delayed commands for this object share
		// one queue and one Update.
		CpTweenCmd script = dest.GetComponent<CpTweenCmd>();
		if( script == null )
		{
			script = dest.AddComponent<CpTweenCmd>();
		}
		TWEEN_CMD	cmd	= new TWEEN_CMD();
		cmd.type		= eTweenCmd.Position;
		cmd.dest		= dest;
		cmd.fDuration	= fDuration;
		cmd.vecValue	= pos;
		cmd.method		= method;
		cmd.style		= style;

		// fDTime counts elapsed time up from zero, and fStart is the threshold it must pass before
		// the command fires.
		cmd.fDTime		= 0;
		cmd.fStart		= fDelay;
		cmd.bIgnoreTimeScale = ignoreTime;
		script.m_CmdList.Add( cmd );
	}

	/// <summary>
	/// Same flow as Position, but for TweenScale, with the end scale kept in vecValue.
	/// </summary>
	public static void Scale( GameObject dest, float fDuration, Vector3 scale, float fDelay = 0, UITweener.Method method = UITweener.Method.Linear, UITweener.Style style = UITweener.Style.Once, bool ignoreTime = false )
	{
		if( fDelay == 0 )
		{
			TweenScale	obj = TweenScale.Begin( dest, fDuration, scale );
			obj.method	= method;
			obj.style	= style;
			return;
		}
		CpTweenCmd script = dest.GetComponent<CpTweenCmd>();
		if( script == null )
		{
			script = dest.AddComponent<CpTweenCmd>();
		}
		TWEEN_CMD	cmd	= new TWEEN_CMD();
		cmd.type		= eTweenCmd.Scale;
		cmd.dest		= dest;
		cmd.fDuration	= fDuration;
		cmd.vecValue	= scale;
		cmd.method		= method;
		cmd.style		= style;
		
		cmd.fDTime		= 0;
		cmd.fStart		= fDelay;
		cmd.bIgnoreTimeScale = ignoreTime;
		script.m_CmdList.Add( cmd );
	}
	/// <summary>
	/// Same flow as Position for TweenAlpha; the target alpha is a float, so it goes in fValue
	/// instead of vecValue.
	/// </summary>
	public static void Alpha( GameObject dest, float fDuration, float fAlpha, float fDelay = 0, UITweener.Method method = UITweener.Method.Linear, UITweener.Style style = UITweener.Style.Once, bool ignoreTime = false )
	{
		if( fDelay == 0 )
		{
			TweenAlpha	obj = TweenAlpha.Begin( dest, fDuration, fAlpha );
			obj.method	= method;
			obj.style	= style;
			return;
		}
		CpTweenCmd script = dest.GetComponent<CpTweenCmd>();
		if( script == null )
		{
			script = dest.AddComponent<CpTweenCmd>();
		}
		TWEEN_CMD	cmd	= new TWEEN_CMD();
		cmd.type		= eTweenCmd.Alpha;
		cmd.dest		= dest;
		cmd.fDuration	= fDuration;
		cmd.fValue		= fAlpha;
		cmd.method		= method;
		cmd.style		= style;
		
		cmd.fDTime		= 0;
		cmd.fStart		= fDelay;
		cmd.bIgnoreTimeScale = ignoreTime;
		script.m_CmdList.Add( cmd );
	}

	/// <summary>
	/// dest hosts the queue and activeTarget is the object toggled; the two must differ, since
	/// Unity skips Update on an inactive object and a host switched off could not run its own later
	/// commands.
	/// </summary>
	public static void Active( GameObject dest, GameObject activeTarget, bool bActive = true, float fDelay = 0f, bool ignoreTime = false )
	{
		if( dest == null || activeTarget == null )
		{
			CpDebug.Log( "Active Error" );
			return;
		}
		if( dest == activeTarget )
		{
			CpDebug.Log( "Active Error" );
			return;
		}
		if( fDelay == 0 )
		{
			activeTarget.SetActive( bActive );
			return;
		}
		CpTweenCmd script = dest.GetComponent<CpTweenCmd>();
		if( script == null )
		{
			script = dest.AddComponent<CpTweenCmd>();
		}
		TWEEN_CMD	cmd	= new TWEEN_CMD();
		cmd.type		= eTweenCmd.Active;
		cmd.dest		= dest;
		cmd.activeTarget= activeTarget;
		// The bool is stored as 1 or 0 in fValue; ProcCmd turns it back into true only when the
		// value equals 1.
		cmd.fValue		= bActive == true ? 1.0f:0.0f;

		cmd.fDTime		= 0;
		cmd.fStart		= fDelay;
		cmd.bIgnoreTimeScale = ignoreTime;
		script.m_CmdList.Add( cmd );
	}
	/// <summary>
	/// A queued destroy sits on the object's own queue and runs from that object's Update.
	/// </summary>
	public static void Destroy( GameObject dest, float fDelay, bool ignoreTime = false )
	{
		if( fDelay == 0 )
		{
			if( dest != null )
			{
				GameObject.Destroy( dest );
				dest = null;
			}
			return;
		}
		CpTweenCmd script = dest.GetComponent<CpTweenCmd>();
		if( script == null )
		{
			script = dest.AddComponent<CpTweenCmd>();
		}
		TWEEN_CMD	cmd	= new TWEEN_CMD();
		cmd.type		= eTweenCmd.Destroy;
		cmd.dest		= dest;
		
		cmd.fDTime		= 0;
		cmd.fStart		= fDelay;
		cmd.bIgnoreTimeScale = ignoreTime;
		script.m_CmdList.Add( cmd );
	}
	/// <summary>
	/// The pixel-perfect flag is stored only for the delayed path; with no delay just the sprite
	/// name is set.
	/// </summary>
	public static void Sprite( GameObject dest, string spriteName, float fDelay = 0f, bool bMakePixelPerfect = false, bool ignoreTime = false )
	{
		if( dest == null )
		{
			CpDebug.Log( "Active Error" );
			return;
		}
		if( fDelay == 0 )
		{
			UISprite sprite = dest.GetComponent<UISprite>();
			if( sprite != null )
			{
				sprite.spriteName = spriteName;
			}
			return;
		}
		CpTweenCmd script = dest.GetComponent<CpTweenCmd>();
		if( script == null )
		{
			script = dest.AddComponent<CpTweenCmd>();
		}
		TWEEN_CMD	cmd	= new TWEEN_CMD();
		cmd.type		= eTweenCmd.Sprite;
		cmd.dest		= dest;
		cmd.strValue	= spriteName;
		cmd.bValue		= bMakePixelPerfect;

		cmd.fDTime		= 0;
		cmd.fStart		= fDelay;
		cmd.bIgnoreTimeScale = ignoreTime;
		script.m_CmdList.Add( cmd );
	}
	/// <summary>
	/// With no delay the texture is loaded from the bundle and wrapped in a new material built from
	/// the chosen shader.
	/// </summary>
	public static void Texture( GameObject dest, string bundleName, string textureName, float fDelay = 0f, bool ignoreTime = false, eShader shader = eShader.Alpha )
	{
		if( dest == null )
		{
			CpDebug.Log( "Active Error" );
			return;
		}
		if( fDelay == 0 )
		{
			UITexture texture = dest.GetComponent<UITexture>();
			if( texture == null )
			{
				return;
			}
			
			Texture2D	data = IconResMgr.GetData( bundleName, textureName );
			if( data != null )
			{
				string shaderName = string.Empty;
				// Maps the eShader value to a built-in shader name; any value not listed falls
				// back to the transparent-colored shader.
				switch( shader )
				{
				case eShader.Alpha:			shaderName = "Unlit/Transparent Colored";		break;
				case eShader.Mobile_Alpha:	shaderName = "Mobile/Particles/Alpha Blended";	break;
				case eShader.Normal:		shaderName = "Unlit/Texture";					break;
				case eShader.Mobile_Diffuse:shaderName = "Mobile/Diffuse";					break;
				default:					shaderName = "Unlit/Transparent Colored";		break;
				}
				
				Material material = new Material( Shader.Find( shaderName ) );
				if( material == null )
				{
					CpDebug.Log( "Material is Null" );
					return;
				}
				// Only a shader exposing _MainTex gets the texture; the widget is also reset to
				// white and given both the material and the texture.
				if( material.HasProperty( "_MainTex" ) )
				{
					material.SetTexture( "_MainTex", data );
					texture.color		= new Color( 1.0f, 1.0f, 1.0f );
					texture.material	= material;
					texture.mainTexture	= data;
				}
			}
			else
			{
				CpDebug.Log( "Texture is Null : " + textureName );
			}	
		}
		else
		{
			CpTweenCmd script = dest.GetComponent<CpTweenCmd>();
			if( script == null )
			{
				script = dest.AddComponent<CpTweenCmd>();
			}
			TWEEN_CMD	cmd	= new TWEEN_CMD();
			cmd.type		= eTweenCmd.Texture;
			cmd.dest		= dest;
			// The texture name goes in strValue and the bundle name in strSubValue, and ProcCmd
			// reads them back in that order for IconResMgr.GetData.
			cmd.strValue	= textureName;
			cmd.strSubValue	= bundleName;

			cmd.fDTime		= 0;
			cmd.fStart		= fDelay;
			cmd.bIgnoreTimeScale = ignoreTime;
			script.m_CmdList.Add( cmd );
		}
	}		
	/// <summary>
	/// Sets text through Utility.SetTextWithFont and sets the outline or shadow effect color,
	/// leaving the main label color alone.
	/// </summary>
	public static void Label( GameObject dest, string strText, Color effectColor, float fDelay = 0f, bool ignoreTime = false )
	{
		if( dest == null )
		{
			CpDebug.Log( "Active Error" );
			return;
		}
		if( fDelay == 0 )
		{
			UILabel label = dest.GetComponent<UILabel>();
			if( label != null )
			{
				Utility.SetTextWithFont( label, strText, true, true );
				label.effectColor	= effectColor;
			}
			return;
		}
		CpTweenCmd script = dest.GetComponent<CpTweenCmd>();
		if( script == null )
		{
			script = dest.AddComponent<CpTweenCmd>();
		}
		TWEEN_CMD	cmd	= new TWEEN_CMD();
		cmd.type		= eTweenCmd.Label;
		cmd.dest		= dest;
		cmd.strValue	= strText;
		// Only r, g and b are kept; ProcCmd rebuilds the color with the three-argument Color
		// constructor, so a delayed effect color always ends up with alpha 1.
		cmd.vecValue	= new Vector3( effectColor.r, effectColor.g, effectColor.b );

		cmd.fDTime		= 0;
		cmd.fStart		= fDelay;
		cmd.bIgnoreTimeScale = ignoreTime;
		script.m_CmdList.Add( cmd );
	}
	/// <summary>
	/// Overload that also sets the main label color; it is queued as LabelColor so ProcCmd can tell
	/// it from the effect-only form.
	/// </summary>
	public static void Label( GameObject dest, string strText, Color labelColor, Color effectColor, float fDelay = 0f, bool ignoreTime = false )
	{
		if( dest == null )
		{
			CpDebug.Log( "Active Error" );
			return;
		}
		if( fDelay == 0 )
		{
			UILabel label = dest.GetComponent<UILabel>();
			if( label != null )
			{
				Utility.SetTextWithFont( label, strText, true, true );
				label.color			= labelColor;
				label.effectColor	= effectColor;
			}
			return;
		}
		CpTweenCmd script = dest.GetComponent<CpTweenCmd>();
		if( script == null )
		{
			script = dest.AddComponent<CpTweenCmd>();
		}
		TWEEN_CMD	cmd	= new TWEEN_CMD();
		// The main color is stored whole in colColor, while the effect color is packed into
		// vecValue the same way as in the other Label overload.
		cmd.type		= eTweenCmd.LabelColor;
		cmd.dest		= dest;
		cmd.strValue	= strText;
		cmd.colColor	= labelColor;
		cmd.vecValue	= new Vector3( effectColor.r, effectColor.g, effectColor.b );

		cmd.fDTime		= 0;
		cmd.fStart		= fDelay;
		cmd.bIgnoreTimeScale = ignoreTime;
		script.m_CmdList.Add( cmd );
	}
	/// <summary>
	/// With no delay CpAlphaFade.Begin runs now; when queued, fValue holds the speed and fFrom
	/// holds the fade direction.
	/// </summary>
	public static void AlphaFade( GameObject dest, CpAlphaFade.eAlphaFadeType fadeType, float fSpeed, float fDelay = 0f, bool ignoreTime = false )
	{
		if( dest == null )
		{
			CpDebug.Log( "Active Error" );
			return;
		}
		if( fDelay == 0 )
		{
			CpAlphaFade.Begin( dest, fadeType, fSpeed );
			return;
		}
		CpTweenCmd script = dest.GetComponent<CpTweenCmd>();
		if( script == null )
		{
			script = dest.AddComponent<CpTweenCmd>();
		}
		TWEEN_CMD	cmd	= new TWEEN_CMD();
		cmd.type		= eTweenCmd.AlphaFade;
		cmd.dest		= dest;
		cmd.fValue		= fSpeed;
		
		cmd.fDTime		= 0;
		cmd.fStart		= fDelay;
		// fFrom carries the fade type: 0 means FadeIn and 1 means any other type; ProcCmd maps 0
		// back to FadeIn and everything else to FadeOut.
		if( fadeType == CpAlphaFade.eAlphaFadeType.FadeIn )
		{
			cmd.fFrom		= 0.0f;
		}
		else
		{
			cmd.fFrom		= 1.0f;
		}
		cmd.bIgnoreTimeScale = ignoreTime;
		script.m_CmdList.Add( cmd );
	}
	/// <summary>
	/// Drops every AlphaFade command still waiting in dest's queue; fades that have already started
	/// and other command types are left alone.
	/// </summary>
	public static void AlphaFadeEnd( GameObject dest )
	{
		if( dest == null )
		{
			CpDebug.Log( "Active Error" );
			return;
		}
		CpTweenCmd script = dest.GetComponent<CpTweenCmd>();
		if( script == null )
		{
			return;
		}
		// The index advances only when nothing is removed, because RemoveAt shifts the next entry
		// into slot i.
		for( int i = 0 ; i < script.m_CmdList.Count ; )
		{
			if( script.m_CmdList[i].type == eTweenCmd.AlphaFade )
			{
				script.m_CmdList.RemoveAt( i );
				continue;
			}
			++i;
		}
	}
	/// <summary>
	/// activeTarget gets the local scale and dest only hosts the timer, so one host can schedule
	/// changes for other objects.
	/// </summary>
	public static void SetScale( GameObject dest, GameObject activeTarget, Vector3 scale, float fDelay = 0f, bool ignoreTime = false )
	{
		if( fDelay == 0 )
		{
			activeTarget.transform.localScale	= scale;
			return;
		}
		CpTweenCmd script = dest.GetComponent<CpTweenCmd>();
		if( script == null )
		{
			script = dest.AddComponent<CpTweenCmd>();
		}
		TWEEN_CMD	cmd	= new TWEEN_CMD();
		cmd.type		= eTweenCmd.SetScale;
		cmd.dest		= dest;
		cmd.activeTarget	= activeTarget;
		cmd.vecValue	= scale;
		
		cmd.fDTime		= 0;
		cmd.fStart		= fDelay;
		cmd.bIgnoreTimeScale = ignoreTime;
		script.m_CmdList.Add( cmd );
	}
	/// <summary>
	/// Same split as SetScale: the queue lives on dest, and activeTarget's local position is
	/// assigned when the delay has passed.
	/// </summary>
	public static void SetPosition( GameObject dest, GameObject activeTarget, Vector3 pos, float fDelay = 0f, bool ignoreTime = false )
	{
		if( fDelay == 0 )
		{
			activeTarget.transform.localPosition	= pos;
			return;
		}
		
		CpTweenCmd script = dest.GetComponent<CpTweenCmd>();
		if( script == null )
		{
			script = dest.AddComponent<CpTweenCmd>();
		}
		TWEEN_CMD	cmd	= new TWEEN_CMD();
		cmd.type		= eTweenCmd.SetPosition;
		cmd.dest		= dest;
		cmd.activeTarget	= activeTarget;
		cmd.vecValue	= pos;
		
		cmd.fDTime		= 0;
		cmd.fStart		= fDelay;
		cmd.bIgnoreTimeScale = ignoreTime;
		script.m_CmdList.Add( cmd );
	}
	/// <summary>
	/// Like Alpha, but it tweens activeTarget and forces the start alpha to fFrom, so the fade
	/// begins from a known value; for example a fFrom of 0 and fAlpha of 1 gives a fade in from
	/// fully transparent.
	/// </summary>
	public static void SetAlpha( GameObject dest, GameObject activeTarget, float fDuration, float fAlpha, float fFrom, float fDelay = 0f, UITweener.Method method = UITweener.Method.Linear, UITweener.Style style = UITweener.Style.Once, bool ignoreTime = false )
	{
		if( fDelay == 0 )
		{
			TweenAlpha	obj = TweenAlpha.Begin( activeTarget, fDuration, fAlpha );
			obj.method	= method;
			obj.style	= style;
			obj.from	= fFrom;
			return;
		}
		CpTweenCmd script = dest.GetComponent<CpTweenCmd>();
		if( script == null )
		{
			script = dest.AddComponent<CpTweenCmd>();
		}
		TWEEN_CMD	cmd	= new TWEEN_CMD();
		cmd.type		= eTweenCmd.SetAlpha;
		cmd.dest		= dest;
		cmd.activeTarget	= activeTarget;
		cmd.fDuration	= fDuration;
		cmd.fValue		= fAlpha;
		cmd.method		= method;
		cmd.style		= style;
		
		cmd.fDTime		= 0;
		cmd.fStart		= fDelay;
		cmd.fFrom		= fFrom;
		cmd.bIgnoreTimeScale = ignoreTime;
		script.m_CmdList.Add( cmd );
	}
	/// <summary>
	/// Sounds have no target object, so delayed ones are queued on Main.Instance's object; fPitch
	/// is carried in fValue.
	/// </summary>
	public static void Sound( string code, float fDelay = 0f, float fPitch = 1.0f )
	{
		if( fDelay == 0 )
		{
			SoundMgr.PlayGameEffectSound( code, fDelay, fPitch, -1f, eLoadType.AssetBundle );
			return;
		}
		CpTweenCmd script = Main.Instance.gameObject.GetComponent<CpTweenCmd>();
		if( script == null )
		{
			script = Main.Instance.gameObject.AddComponent<CpTweenCmd>();
		}
		TWEEN_CMD	cmd	= new TWEEN_CMD();
		cmd.type		= eTweenCmd.Sound;
		cmd.dest		= Main.Instance.gameObject;
		cmd.strValue	= code;
		cmd.fStart		= fDelay;
		cmd.fValue		= fPitch;

		script.m_CmdList.Add( cmd );
	}
	/// <summary>
	/// Each frame, every command gains elapsed time; any command whose total now exceeds its delay
	/// is run and removed in the same pass.
	/// </summary>
	public void Update()
	{
		// Read once per frame, so every time-scale-independent command in the queue advances by
		// the same value from the IgnoreTimeScale base.
		float	fRealDelta = UpdateRealTimeDelta();
		for( int i = 0 ; i < m_CmdList.Count ; )
		{
			// Entries are changed in place through the list indexer, which compiles only because
			// TWEEN_CMD is a reference type.
			m_CmdList[i].fDTime	+= m_CmdList[i].bIgnoreTimeScale == true ? fRealDelta : Time.deltaTime;
			// The comparison is strict: with a 0.5 delay and 0.2 frames, the total goes 0.2, 0.4,
			// 0.6, so the command fires on the third frame.
			if( m_CmdList[i].fStart < m_CmdList[i].fDTime )
			{
				ProcCmd( i );
				// ProcCmd runs before RemoveAt because it reads the entry by index; after removal
				// i is not increased, since the next entry now sits at i.
				m_CmdList.RemoveAt( i );
				continue;
			}
			++i;
		}
		return;
	}
	/// <summary>
	/// Replaces the delay threshold of one entry by reading it, changing fStart and writing it back
	/// to the same slot.
	/// </summary>
	void ChangeTime( List<TWEEN_CMD> inList, int index, float time)
	{
		TWEEN_CMD temp =  inList[index];
		temp.fStart = time;
		inList[index] = temp;
	}
	/// <summary>
	/// Replays a stored command using the fields its helper filled; the Update loop removes the
	/// entry afterwards even when a case returns early.
	/// </summary>
	void ProcCmd( int nCmdIdx )
	{
		switch( m_CmdList[nCmdIdx].type )
		{
		case eTweenCmd.Position:
			{
				TweenPosition	obj = TweenPosition.Begin( m_CmdList[nCmdIdx].dest, m_CmdList[nCmdIdx].fDuration, m_CmdList[nCmdIdx].vecValue );
				obj.method	= m_CmdList[nCmdIdx].method;
				obj.style	= m_CmdList[nCmdIdx].style;
				// Queued tweens get the command's time-scale flag, so a delayed tween can keep
				// running while the game time scale is changed.
				obj.ignoreTimeScale = m_CmdList[nCmdIdx].bIgnoreTimeScale;
			}
			break;
		case eTweenCmd.Scale:
			{
				TweenScale	obj = TweenScale.Begin( m_CmdList[nCmdIdx].dest, m_CmdList[nCmdIdx].fDuration, m_CmdList[nCmdIdx].vecValue );
				obj.method	= m_CmdList[nCmdIdx].method;
				obj.style	= m_CmdList[nCmdIdx].style;
				obj.ignoreTimeScale = m_CmdList[nCmdIdx].bIgnoreTimeScale;
			}
			break;
		case eTweenCmd.Alpha:
			{
				TweenAlpha	obj = TweenAlpha.Begin( m_CmdList[nCmdIdx].dest, m_CmdList[nCmdIdx].fDuration, m_CmdList[nCmdIdx].fValue );
				obj.method	= m_CmdList[nCmdIdx].method;
				obj.style	= m_CmdList[nCmdIdx].style;
				obj.ignoreTimeScale = m_CmdList[nCmdIdx].bIgnoreTimeScale;
			}
			break;
		case eTweenCmd.Active:
			// Decodes the flag packed by Active: exactly 1 activates, any other value deactivates.
			m_CmdList[nCmdIdx].activeTarget.SetActive( m_CmdList[nCmdIdx].fValue == 1f ? true:false );
			break;
		case eTweenCmd.Label:
			{
				UILabel label = m_CmdList[nCmdIdx].dest.GetComponent<UILabel>();
				if( label != null )
				{
					Utility.SetTextWithFont( label, m_CmdList[nCmdIdx].strValue, true, true );
					// Rebuilds the effect color from the packed r, g and b.
					label.effectColor	= new Color( m_CmdList[nCmdIdx].vecValue.x, m_CmdList[nCmdIdx].vecValue.y, m_CmdList[nCmdIdx].vecValue.z );
				}
			}
			break;
		case eTweenCmd.LabelColor:
			{
				UILabel label = m_CmdList[nCmdIdx].dest.GetComponent<UILabel>();
				if( label != null )
				{
					Utility.SetTextWithFont( label, m_CmdList[nCmdIdx].strValue, true, true );
					label.color			= m_CmdList[nCmdIdx].colColor;
					label.effectColor	= new Color( m_CmdList[nCmdIdx].vecValue.x, m_CmdList[nCmdIdx].vecValue.y, m_CmdList[nCmdIdx].vecValue.z );
				}
			}
			break;
		case eTweenCmd.Sprite:
			{
				UISprite sprite = m_CmdList[nCmdIdx].dest.GetComponent<UISprite>();
				if( sprite != null )
				{
					sprite.spriteName = m_CmdList[nCmdIdx].strValue;
					// MakePixelPerfect runs only when the caller asked for it, after the new
					// sprite name is set so the size matches the new sprite.
					if( m_CmdList[nCmdIdx].bValue == true )
					{
						sprite.MakePixelPerfect();
					}
				}
			}
			break;
		case eTweenCmd.Texture:
			{
				UITexture	texture = m_CmdList[nCmdIdx].dest.GetComponent<UITexture>();
				if( texture == null )
				{
					// A missing UITexture ends the command here; Update still removes it.
					return;
				}
				
				Texture2D	data = IconResMgr.GetData( m_CmdList[nCmdIdx].strSubValue, m_CmdList[nCmdIdx].strValue );
				if( data != null )
				{
					Material material = new Material( Shader.Find( "Unlit/Transparent Colored" ) );
					if( material == null )
					{
						CpDebug.Log( "Material is Null" );
						return;
					}
					material.SetTexture( "_MainTex", data );
					texture.material	= material;
				}
			}
			break;
		case eTweenCmd.AlphaFade:
			{
				// A stored 0 decodes to FadeIn and any other value to FadeOut, matching how
				// AlphaFade encoded the type.
				if( m_CmdList[nCmdIdx].fFrom == 0.0f )
				{
					CpAlphaFade.Begin( m_CmdList[nCmdIdx].dest, CpAlphaFade.eAlphaFadeType.FadeIn, m_CmdList[nCmdIdx].fValue );
				}
				else
				{
					CpAlphaFade.Begin( m_CmdList[nCmdIdx].dest, CpAlphaFade.eAlphaFadeType.FadeOut, m_CmdList[nCmdIdx].fValue );
				}
			}
			break;
		case eTweenCmd.Destroy:	
			if( m_CmdList[nCmdIdx].dest != null )
			{
				GameObject.Destroy( m_CmdList[nCmdIdx].dest );
				m_CmdList[nCmdIdx].dest = null;
			}
			break;

		case eTweenCmd.SetScale:
			{
				m_CmdList[nCmdIdx].activeTarget.transform.localScale		= m_CmdList[nCmdIdx].vecValue;
			}
			break;
		case eTweenCmd.SetPosition:
			{
				m_CmdList[nCmdIdx].activeTarget.transform.localPosition	= m_CmdList[nCmdIdx].vecValue;
			}
			break;
		case eTweenCmd.SetAlpha:
			{
				// Tweens activeTarget, not dest, then applies the stored start alpha along with
				// method, style and time-scale flag.
				TweenAlpha	obj = TweenAlpha.Begin( m_CmdList[nCmdIdx].activeTarget, m_CmdList[nCmdIdx].fDuration, m_CmdList[nCmdIdx].fValue );
				obj.method	= m_CmdList[nCmdIdx].method;
				obj.style	= m_CmdList[nCmdIdx].style;
				obj.from	= m_CmdList[nCmdIdx].fFrom;
				obj.ignoreTimeScale = m_CmdList[nCmdIdx].bIgnoreTimeScale;
			}
			break;
		case eTweenCmd.Sound:
			// Plays with no further delay, since the queue has already waited; the stored pitch is
			// passed through.
			SoundMgr.PlayGameEffectSound( m_CmdList[nCmdIdx].strValue, 0f, m_CmdList[nCmdIdx].fValue, -1f, eLoadType.AssetBundle );
			break;
		}
	}
}
