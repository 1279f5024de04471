/*
 * Holds a normal texture and an "@2x" texture, both loaded from Resources under one name, and
 * draws one of them with GUI.DrawTexture at a fixed position while Enabled is true. The static
 * ImageButton.MODE picks between them and is read on every call to Image, so Image must be called
 * from an OnGUI pass.
 */
using UnityEngine;

public class ImageView
{
    private int m_posX;
    private int m_posY;
    private Texture2D m_texNormal;
    private Texture2D m_texRetina;
    private bool m_enabled = true;

    public bool Enabled
    {
        set { m_enabled = value; }
        get { return m_enabled; }
    }

    public ImageView(string p_name, int p_posX, int p_posY)
    {
        m_posX = p_posX;
        m_posY = p_posY;
        m_texNormal   = (Texture2D) Resources.Load(p_name);
        m_texRetina   = (Texture2D) Resources.Load(p_name + "@2x");
    }

    public void Image()
    {
        if (ImageButton.MODE == 0)
        {
            NormalImage();
        }
        else
        {
            RetinaImage();
        }
    }

    /// <summary>
    /// Normal image display.
    /// </summary>
    private void NormalImage()
    {
        if (m_enabled)
        {
            GUI.DrawTexture(new Rect(m_posX, m_posY, m_texNormal.width, m_texNormal.height), m_texNormal);
        }
    }

    /// <summary>
    /// Retina image display.
    /// </summary>
    private void RetinaImage()
    {
        if (m_enabled)
        {
            // Both coordinates are doubled, so a view placed at (100, 50) draws its @2x texture at
            // (200, 100).
            GUI.DrawTexture(new Rect(m_posX*2, m_posY*2, m_texRetina.width, m_texRetina.height), m_texRetina);
        }
    }

	private void Start ()
    {
	    
	}
	
	private void Update ()
    {
	
	}
}
