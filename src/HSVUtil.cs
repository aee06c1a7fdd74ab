/*
 * Converts between Unity RGB colours and HsvColor, a hue/saturation/value struct whose hue is in
 * degrees (0 to 360) and whose saturation and value are kept as 0 to 1 fractions.
 */
using UnityEngine;
using System;

// HSVカラー
public struct HsvColor
{
	// 色相
	public double H;
	
	// 彩度
	public double S; 

	// 明度
	public double V; 

	/// 0～1 で H をセット/取得.	
	public float normalizedH 
	{
		get
		{
			// Hue is stored in degrees, so dividing by 360 maps it into 0 to 1.
			return (float)H / 360f;
		}
		set
		{
			H = value * 360.0;
		}
	}
	
	/// 0～1 で S をセット/取得.
	public float normalizedS 
	{
		get
		{
			return (float)S;
		}
		set
		{
			S = value;
		}
	}

	public float normalizedV 
	{
		get
		{
			return (float)V;
		}
		set
		{
			V = value;
		}
	}
	
	public HsvColor(double h, double s, double v)
	{
		H = h;
		S = s;
		V = v;
	}

	public override string ToString ()
	{
		return "{" + H.ToString("f2") + "," + S.ToString("f2") + "," + V.ToString("f2") + "}";
	}

}

/// <summary>
/// HSV - RGB変換.
/// </summary>
public static class HSVUtil{
	
	// RGB→HSV変換
	public static HsvColor ConvertRgbToHsv(Color color)
	{
		// Channels are scaled to whole numbers from 0 to 255 before conversion, which is why the
		// result's V is divided by 255 at the end.
		int r = (int)( color.r * 255 );
		int g = (int)( color.g * 255 );
		int b = (int)( color.b * 255 );
		
		return ConvertRgbToHsv( r, g, b ); 
	}
	
	// RGB→HSV変換
	public static HsvColor ConvertRgbToHsv(double r, double b, double g)
	{
		double h;
		double v;
		
		double min = Math.Min( Math.Min(r, g), b);
		double max = Math.Max( Math.Max(r, g), b);
		double delta = max - min;
		
		v = max;
		
		double s;
		// A black input has max 0, so saturation is forced to 0 rather than dividing by zero.
		if(max == 0)
		{
			s = 0;
		}
		else
		{
			s = delta / max;
		}
		
		if(s == 0)
		{
			h = 360;
		}
		else
		{
			if(r == max)
				h = (g - b ) / delta;
			else if (g == max)
				h = 2 + (b - r) / delta;
			else if (b == max)
				h = 4 + (r - g) / delta;
			else // なし
				h = 0;
			h = h * 60;
			// Hue offsets of 0, 2 and 4 pick the sector by the largest channel, and multiplying by
			// 60 turns sectors into degrees.
			if(h <= 0) h += 360;
		}
		
		return new HsvColor(){ H=360-h, S=s, V=v/255 };
	}
	
	// HSV→RGB変換
	public static Color ConvertHsvToRgb(double h, double s, double v, float alpha)
	{
		double r = 0;
		double g = 0;
		double b = 0;

		if( s == 0 )
		{
			r = v;
			g = v;
			b = v;
		}
		else
		{
			// A hue of 360 is the same angle as 0, so it is wrapped before being split into a
			// sector index and fraction.
			if( h == 360 )
				h = 0;
			else
				h = h / 60;
			
			int i = (int)h; // 整数化
			double f = h - i;
			
			double p = v * ( 1 - s );
			double q = v * ( 1 - s * f );
			double t = v * ( 1 - s * ( 1 - f ) );

			// iの値でR, G, Bに代入する値を決める
			switch(i)
			{
			case 0:
				r = v;
				g = t;
				b = p;
				break;
			case 1:
				r = q;
				g = v;
				b = p;
				break;
			case 2:
				r = p;
				g = v;
				b = t;
				break;
			case 3:
				r = p;
				g = q;
				b = v;
				break;
			case 4:
				r = t;
				g = p;
				b = v;
				break;
			// Sector 5 (hue 300 up to 360) lands here, as does any index outside 0 to 4.
			default:
				r = v;
				g = p;
				b = q;
				break;
			}
		}
		
		return new Color( (float)r, (float)g, (float)b, alpha );
	}
	
}
