/*
 * Builds a scrollable help page. Start reads one length-prefixed string from a per-language file
 * in persistentDataPath and turns it into TextMesh text, spawning tile pictures at line positions,
 * then derives the scroll limit from the line count. Update lets a mouse press inside a fixed box
 * drag the page vertically between yBot and yTop, and passes each position to
 * ShadowManager.Change.
 */
using UnityEngine;
using System.IO;

public class HelpBuilding : MonoBehaviour 
{
	private const float H_LINE = 1.2f;
	private const float lx = -6.356176f;
	private const float ly = -6.335218f;
	private const float rx = 6.402372f;
	private const float ry = 6.402372f;
	public Camera cam;
	public GameObject txt;
	public GameObject pict;
	public SpriteRenderer shadowTop;
	public SpriteRenderer shadowBottom;
	private TextMesh mesh;
	private ShadowManager shadowManager;
	private int countLines;
	private bool dragging;
	private float yTop;
	private float yBot = 6.0f;
	private float curY;
	private float curPos;
	
	void Start()
	{
		mesh = txt.GetComponent<TextMesh>();
		BinaryReader reader = new BinaryReader(File.OpenRead(Application.persistentDataPath + "/help." + Settings.language.ToString()));
		string s = reader.ReadString();
		string page = string.Empty;
		reader.Close();
		Debug.Log(s);
		// '%' starts a two-character code that begins a new line, and the next character picks the
		// pictures. A tab becomes a dash bullet, and every other character is copied, with each
		// newline counted.
		for(int i = 0, n = s.Length; i < n; i++)
		{
			switch(s[i])
			{
			case '%':
				i++;
				page += "\n";
				countLines++;
				GameObject go;
				float yRow;
				switch(s[i])
				{
				case 'a':
					// Code 'a' reserves three more blank lines and stacks three picture rows, 1.35
					// lines apart, each with a smaller z.
					page += "\n\n\n";
					countLines += 3;
					go = Instantiate(pict) as GameObject;
					// type is set before SetActive(true), since HelpSpriteManager fills its
					// sprites from type in OnEnable.
					go.GetComponent<HelpSpriteManager>().type = HelpSpriteManager.TileType.Points;
					go.transform.parent = transform;
					// For example with countLines 4 after the extra lines, yRow is -1.15, so the
					// rows sit at -1.15, -2.5 and -3.85 lines times H_LINE and scale.
					yRow = -(countLines - 2.85f);
					go.transform.localPosition = new Vector3(0.0f, yRow * H_LINE * go.transform.localScale.y, 0.02f);
					go.SetActive(true);
					go = Instantiate(pict) as GameObject;
					go.GetComponent<HelpSpriteManager>().type = HelpSpriteManager.TileType.Bambuks;
					go.transform.parent = transform;
					go.transform.localPosition = new Vector3(0.0f, (yRow - 1.35f) * H_LINE * go.transform.localScale.y, 0.01f);
					go.SetActive(true);
					go = Instantiate(pict) as GameObject;
					go.GetComponent<HelpSpriteManager>().type = HelpSpriteManager.TileType.Symbols;
					go.transform.parent = transform;
					go.transform.localPosition = new Vector3(0.0f, (yRow - 2.70f) * H_LINE * go.transform.localScale.y, 0.00f);
					go.SetActive(true);
					break;
				default:
					go = Instantiate(pict) as GameObject;
					// Codes 'b' to 'e' each choose one tile set; any other code keeps the prefab's
					// type and still places a picture on the current line.
					switch(s[i])
					{
					case 'b':
						go.GetComponent<HelpSpriteManager>().type = HelpSpriteManager.TileType.Airs;
						break;
					case 'c':
						go.GetComponent<HelpSpriteManager>().type = HelpSpriteManager.TileType.Dragons;
						break;
					case 'd':
						go.GetComponent<HelpSpriteManager>().type = HelpSpriteManager.TileType.Flowers;
						break;
					case 'e':
						go.GetComponent<HelpSpriteManager>().type = HelpSpriteManager.TileType.Seasons;
						break;
					}
					go.transform.parent = transform;
					yRow = -(countLines);
					Debug.Log(countLines);
					go.transform.localPosition = new Vector3(0.0f, yRow * H_LINE * go.transform.localScale.y, 0.00f);
					go.SetActive(true);
					break;
				}
				break;
			case '\t':
				page += "- ";
				break;
			default:
				page += s[i];
				if(s[i] == '\n')
				{
					countLines++;
				}
				break;
			}
		}
		Debug.Log(countLines);
		mesh.text = page;
		// yTop lets the page scroll past the first ten lines. For example, 30 lines gives 6 + 20 ×
		// 1.2 + 0.75 = 30.75. With few lines yTop falls below yBot, and because Update checks yBot
		// last, the page stays at yBot.
		yTop = yBot + (countLines - 10) * H_LINE + 0.75f;
		shadowManager = GetComponent<ShadowManager>();
		shadowManager.topOffSet = yBot;
		shadowManager.bottomOffSet = yTop;
		shadowManager.Change(yBot);
	}
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 pos = cam.ScreenToWorldPoint (Input.mousePosition) - cam.transform.position; 
			Debug.Log("cam. :" + pos);
			// Dragging starts only when the press lands inside lx..rx, ly..ry measured from the
			// camera position. The starting pointer y and page y are kept so that later movement
			// is relative to them.
			if(pos.x > lx && pos.x < rx && pos.y > ly && pos.y < ry)
			{
				dragging = true;
				curY = pos.y;
				curPos = transform.localPosition.y;
			}
		}
		if(dragging)
		{
			float y = cam.ScreenToWorldPoint (Input.mousePosition).y - curY - cam.transform.position.y;
			y = y + curPos;
			if(y > yTop)
			{
				y = yTop;
			}
			if(y < yBot)
			{
				y = yBot;
			}
			transform.localPosition = new Vector3(0.0f, y, transform.localPosition.z);
			shadowManager.Change(y);
		}
		if(Input.GetMouseButtonUp(0))
		{
			dragging = false;
		}
	}
}
