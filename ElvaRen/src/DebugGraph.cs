using UnityEngine;

// This is an in-game graph that displays history of a data value
// A graph is a rect ( default size 512x128 ) which contains a graphical history of a value you specify.
// So you add values to the graph via: graph.AddValue(value);
// Then you draw the graph via: graph.GUIDraw();
public class DebugGraph {
	// Graph is rendered each frame by using two rendertextures. One to render into
	// and one to hold the previous frame
	// This boolean toggles indicates which rendertexture to use this frame
	bool oddEven; 	
	/// <summary>
	/// Read back in the next UpdateGraph to hand the shader the seconds between two samples; starts
	/// at 0, so the first sample's gap is the whole time since startup.
	/// </summary>
	private float _lastDataTime;
	/// <summary>
	/// Starts empty so the first Initialize knows there is nothing to release; after that it always
	/// holds exactly two textures.
	/// </summary>
	private RenderTexture[] _renderTextures = new RenderTexture[0]; // Our two rendertextures
	public Rect guiRect = new Rect(0,0,512,128); // Default position is top left
	public float maxValue = 1.0f; // Maximum value displayed in the graph
	public float minValue = -1.0f; // Minimum value displayed in the graph
	private int _width = 512; // Default width of graph - 512 pixels
	private int _height = 128; // Default height of graph - 128 pixels
	public Color color = Color.white; // Default color of graph
	Material material;
	
	public DebugGraph () {
		Initialize();
	}
	
	// Constructor
	public DebugGraph (Color color, float minValue, float maxValue) {
		this.color = color;
		this.minValue = minValue;
		this.maxValue = maxValue;
		Initialize();
	}
	
	// The rendertexture holding the most recently drawn frame of the graph
	public RenderTexture renderTexture {
		get {
			// Index 0 is written when oddEven was false, after which it flips to true, so true
			// means texture 0 holds the newest frame.
			return (oddEven) ? _renderTextures[0]:_renderTextures[1];
		}
	}
	
	// The width of the graph in pixels
	public int width {
		set {
			// Rounded to a power of two, at least 4: a request of 600 becomes 512, and 3 becomes
			// 4.
			value = Mathf.Max(4, Mathf.ClosestPowerOfTwo(value));
			_width = value;
			Initialize();
		}
	}
	
	// The height of the graph in pixels
	public int height {
		set {
			value = Mathf.Max(4, Mathf.ClosestPowerOfTwo(value));
			_height = value;
			Initialize();
		}
	}
	
	// Create or recreate the rendertextures used by the graph
	private void Initialize() {
		// Release existing rendertextures
		if (_renderTextures.Length > 0) {
			_renderTextures[0].Release();
			_renderTextures[1].Release();
		}
		
		// Drop any existing material
		if (material != null) {
			// The old material is only dropped, not destroyed, before a new one replaces it.
			material = null;
		}
		
		// Create the rendertextures
		_renderTextures = new RenderTexture[2];
		// Depth 0 because the graph is only blitted, never rendered with depth.
		_renderTextures[0] = new RenderTexture(_width, _height, 0);
		_renderTextures[1] = new RenderTexture(_width, _height, 0);
		_renderTextures[0].useMipMap = false;
		_renderTextures[1].useMipMap = false;
		// Point filtering keeps each plotted pixel sharp when the texture is stretched by
		// GUI.DrawTexture.
		_renderTextures[0].filterMode = FilterMode.Point;
		_renderTextures[1].filterMode = FilterMode.Point;
		_renderTextures[0].Create();
		_renderTextures[1].Create();
		
		// Initialise the graph material
		material = new Material( Shader.Find( "Hidden/DebugGraph" ) );
	}
	
	// Add a new value to the graph
	// graph will automatically plot the data as it changes
	public void AddValue( float value ) {
		UpdateGraph(value);
	}
	
	// Add a new value to the graph
	// graph will automatically plot the data as it changes
	public void AddValue( int value ) {
		UpdateGraph(value);
	}

	/// <summary>
	/// Starts at 1 so the first UpdateGraph sees 2 and draws no tick before AddTick is ever called.
	/// </summary>
	int framesSinceTick = 1;
	public void AddTick() {
		framesSinceTick = 0;
	}
	
	public void UpdateGraph(float data ) {
		framesSinceTick++;
		// True only on the first UpdateGraph after AddTick, so a tick marks exactly one frame of
		// the graph.
		if (framesSinceTick < 2)
			material.SetFloat("_Tick", 1);
		else
			material.SetFloat("_Tick", 0);
		float tempData = data;
		float tempRange = maxValue - minValue;
		// Guards the divide when minValue equals maxValue; the value is then shown as its offset
		// from minValue.
		if (tempRange == 0.0f) tempRange = 1.0f;
		// Maps minValue..maxValue to 0..1, e.g. with -1..1 a value of 0 gives 0.5; values outside
		// the range fall outside 0..1.
		tempData = (data-minValue) / tempRange;

		// Set the material up with our current settings
		material.SetColor( "_Color", color );
		material.SetFloat( "_Data", tempData );
		material.SetFloat( "_DataTime", Time.realtimeSinceStartup - _lastDataTime );

		_lastDataTime = Time.realtimeSinceStartup;

		// Apply graph shader
		if (oddEven) {
			// Reads last frame's texture and writes the other, so the shader can scroll the
			// previous history; one texture cannot be read and written in the same blit.
			Graphics.Blit( _renderTextures[0], _renderTextures[1], material );
		}
		else {
			Graphics.Blit( _renderTextures[1], _renderTextures[0], material );
		}
		oddEven = !oddEven;
	}
	
	// Draw the graph at any position in the GUI
	// this draws the graph at the specified position and size
	// in relation to the top left of the screen
	// The screen coordinates are the same as the rect ones - i.e. (0,0) to ( width, height)
	public void GUIDraw( float left, float top, float width, float height ) {
		GUIDraw( new Rect(left,top,width,height));
	}

	// Draw the graph at any position in the GUI
	// this draws the graph at the specified screen position and size
	// in relation to the top left of the screen
	// The screen coordinates are the same as the rect ones - i.e. (0,0) to ( width, height)
	public void GUIDraw( Vector2 upperLeft, Vector2 size ) {
		GUIDraw( new Rect(upperLeft.x,upperLeft.y,size.x,size.y));
	}

	// Draw the graph at any position in the GUI
	// this draws the graph at the specified position and size
	// in relation to the top left of the screen
	// The screen coordinates are the same as the rect ones - i.e. (0,0) to ( width, height)
	public void GUIDraw( Rect rect ) {
		// Draws whichever texture renderTexture reports as newest, so call after AddValue for the
		// current frame.
		GUI.DrawTexture( rect, renderTexture );
	}

	// Draw the graph at its default position in the GUI
	// This used the rect listed in guiRect
	public void GUIDraw() {
		GUIDraw(guiRect);
	}
}
