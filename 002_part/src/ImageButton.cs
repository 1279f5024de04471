using UnityEngine;

public class ImageButton
{
    /// <summary>
    /// 0 draws normal art. Any other value draws retina art, as ImageView does.
    /// </summary>
    public static int MODE = 0;

    private int m_posX;
    private int m_posY;
    private Texture2D m_texNormal;
    private Texture2D m_texRetina;
    private Texture2D m_texClickNormal;
    private Texture2D m_texClickRetina;
    private bool m_enabled = true;

    public bool Enabled
    {
        set { m_enabled = value; }
        get { return m_enabled; }
    }

    /// <summary>
    /// "name", "clickName" and their "@2x" versions are loaded from Resources.
    /// </summary>
    public ImageButton(string p_name, string p_clickName, int p_posX, int p_posY)
    {
        m_posX = p_posX;
        m_posY = p_posY;
        SetImage(p_name);
        m_texClickNormal = (Texture2D) Resources.Load(p_clickName);
        m_texClickRetina = (Texture2D) Resources.Load(p_clickName + "@2x");
    }

    /// <summary>
    /// One image for both states.
    /// </summary>
    public ImageButton(string p_name, int p_posX, int p_posY)
    {
        m_posX = p_posX;
        m_posY = p_posY;
        SetImage(p_name);
    }

    /// <summary>
    /// Sets one image for both states.
    /// </summary>
    public void SetImage(string p_name)
    {
        m_texNormal      = (Texture2D) Resources.Load(p_name);
        m_texRetina      = (Texture2D) Resources.Load(p_name + "@2x");
        m_texClickNormal = m_texNormal;
        m_texClickRetina = m_texRetina;
    }

    /// <summary>
    /// Whether the point lies in the rect the button draws in. With no image there is no rect.
    /// </summary>
    public bool PointInside(Vector2 p_point)
    {
        return ImageRect().Contains(p_point);
    }

    /// <summary>
    /// Draws the button and returns whether it was tapped. A disabled button draws nothing.
    /// </summary>
    public bool Button()
    {
        if (!m_enabled)
        {
            return false;
        }

        Rect rect = ImageRect();
        bool clicked = GUI.Button(rect, string.Empty, GUIStyle.none);
        if (ImageButton.MODE == 0)
        {
            GUI.DrawTexture(rect, clicked ? m_texClickNormal : m_texNormal);
        }
        else
        {
            GUI.DrawTexture(rect, clicked ? m_texClickRetina : m_texRetina);
        }
        return clicked;
    }

    /// <summary>
    /// Retina positions are doubled, as in ImageView.
    /// </summary>
    private Rect ImageRect()
    {
        if (ImageButton.MODE == 0)
        {
            return m_texNormal ? new Rect(m_posX, m_posY, m_texNormal.width, m_texNormal.height) : new Rect();
        }
        return m_texRetina ? new Rect(m_posX*2, m_posY*2, m_texRetina.width, m_texRetina.height) : new Rect();
    }
}
