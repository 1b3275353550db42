using UnityEngine;
using UnityEngine.UI;

public class TestImage : MonoBehaviour {
    public Sprite mainImage;
    Texture2D _backupTex;
    Texture2D _tmpImage;
    private float _fScaleX = 2f;
    private float _fScaleY = 2f;

    private int _iTexWidth;
    private int _iTexHeight;
    private int _iAbsImgW;
    private int _iAbsImgH;
    private int _iAbsImgPosX;
    private int _iAbsImgPosY;
    private Vector3 _vecDiff;
    private Vector3 _realMousePos;
    Color colRed = new Color(1, 0, 0, 1);

	// Use this for initialization
	void Start () {
       
        // vytvory duplikat, nech pracuje s dupli objektem, nie originalom. kvoli resetu.
        _backupTex = Object.Instantiate (mainImage.texture) as Texture2D;
        // Paints go to the copied texture, not the asset; _tmpImage is the same object as
        // _backupTex, so no second copy exists.
        _tmpImage = _backupTex;

        _iTexWidth = _backupTex.width;
        _iTexHeight = _backupTex.height;
        print("_backupTex.width: " + _backupTex.width + " x " + _backupTex.height);

        // nastavenie sprajtu, tu sa musia nastavit hodnoty pre centrovanie
        transform.GetComponent<Image>().sprite = Sprite.Create(_backupTex, new Rect(0, 0, _backupTex.width, _backupTex.height), new Vector2(0.5f,0.5f), 1f);

        // zmena scaling
        GetComponent<RectTransform>().sizeDelta = new Vector2(_backupTex.width * _fScaleX, _backupTex.height * _fScaleY);

        // vypicnie realnu velkost obrazku, tak ako sme ju zmenili - 2x
        _iAbsImgW = (int)(_iTexWidth * _fScaleX);
        // Size on screen after scaling, e.g. a 300x200 texture at scale 2 gives 600x400.
        _iAbsImgH = (int)(_iTexHeight* _fScaleY);
        // pozicia na stlp. konci obrazovky
        _iAbsImgPosX = Screen.width - _iAbsImgW;
        _iAbsImgPosY = Screen.height - _iAbsImgH;
        // kolko treba odrocitat, aby som dostal 0,0 na zaciatok obrazku
        _vecDiff.x = (Screen.width - _iAbsImgW) / 2;
        // Offset of the centred image's lower-left corner; on a 1920x1080 screen with a 600x400
        // image it is 660,340. Integer division drops a half pixel.
        _vecDiff.y = (Screen.height - _iAbsImgH) / 2;

        print("real: " + _iTexWidth + " x " + _iTexHeight);
        print("abs: " + _iAbsImgW + " x " + _iAbsImgH);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Mouse position relative to the image corner, still in scaled screen pixels.
            _realMousePos = Input.mousePosition - _vecDiff;

            print("mys je v obrazku: " + isInImage((int)_realMousePos.x, (int)_realMousePos.y));
            print("real: " + (int)_realMousePos.x + " x " + (int)_realMousePos.y);

            int x = (int)(_realMousePos.x / _fScaleX);
            // Divides by the scale to get a texture pixel; 10,10 on screen is pixel 5,5 at scale
            // 2.
            int y = (int)(_realMousePos.y / _fScaleY);
            // Only a click inside the image paints.
            if (!isInImage((int)_realMousePos.x, (int)_realMousePos.y)) return;
            _tmpImage.SetPixel(x, y, colRed);
            
            // lebo okolo bodu je oranzova luka
            _tmpImage.SetPixel(x+1, y, colRed);
            // Paints one pixel either side so the mark is three pixels wide.
            _tmpImage.SetPixel(x-1, y, colRed);

            // Nothing shows on screen until Apply uploads the changed pixels.
            _tmpImage.Apply();
        }
    }

    bool isInImage(int x, int y)
    {
        // Bounds are exclusive, so row and column 0 of the image count as outside.
        return (x > 0 && x < _iAbsImgW) && (y > 0 && y < _iAbsImgH);
    }
    bool isInScreen(int x, int y)
    {
        return (x > 0 && x < Screen.width) && (y > 0 && y < Screen.height);
    }
}
