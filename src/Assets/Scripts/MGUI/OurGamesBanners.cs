using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class OurGamesBanners : MonoBehaviour {
	private const string DATA_URL = "http://www.games.example/DataGames/";
	private const string DATA_URL2 = "/Banners";
	private const string DATA_URL3 = "/_banners.dat";
	public int dataSizeX=0;
	public int dataSizeY=0;
	public Platforms platform;

	private Renderer[] bannersRenders=null;
	private List<Texture> banners=new List<Texture>();
	private List<string> bannersPatch=new List<string>();
	private List<string> bannersUrl=new List<string>();
	private bool load=false;
	private bool loadBanner=false;
	private string url="";
	private WWW wwwData;
	private int urlId=0;
	
	public enum Platforms{
		Mac,
		iPad,
		Win8,
		Linux,
		Android
	}
	
	public void Activate(Renderer[] renders){
		bannersRenders=renders;
		url=GetUrlToList;
		wwwData=new WWW(url);
		load=true;
	}
	
	private void Update(){
		if(load){
			if(wwwData.isDone){
				//загружаем список баннеров
				if(!loadBanner){
					loadBanner=true;
					load=false;
					
					

					StringReader reader=new StringReader(wwwData.text);
					string s1="";
					string s2="";
					string s3="";
					for(int i=0;i<2000;i++){
						s3=null;
						s2=null;
						s1=null;
						s1=reader.ReadLine();
						if(s1==null){break;}
						s2=reader.ReadLine();
						if(s2==null){break;}
						s3=reader.ReadLine();
						if(s3==null){break;}

						if(s3=="[END]"){break;}
						//если стоит стус ОК то записываем баннер и его ссылку

						if(s3=="[OK]"){
							bannersPatch.Add(GetUrlFolder+s1);
							bannersUrl.Add(s2);
						}
					}

					//загружаем баннера
					if(bannersUrl.Count>0){
						load=true;
						wwwData=new WWW(bannersPatch[urlId++]);
					}
				}else{
					banners.Add(wwwData.texture);
					if(urlId-1< bannersRenders.Length){
						bannersRenders[urlId-1].material.SetTexture("_MainTex",wwwData.texture);
					}
					

					if(urlId<bannersPatch.Count){
						wwwData=new WWW(bannersPatch[urlId++]);
					}else{
						print(bannersUrl.Count);
						load=false;
					}

				}
			}

			if(!string.IsNullOrEmpty(wwwData.error)){
				load=false;
			}
		}
	}
	
	public List<Texture> GetBanners{
		get{
			return banners;
		}
	}
	
	public bool IsDataFile(){
		return false;
	}
	
	private string GetUrlToList{
		get{
			return DATA_URL+platform.ToString()+DATA_URL2+dataSizeX+"x"+dataSizeY+DATA_URL3;
		}
	}

	private string GetUrlFolder{
		get{
			return DATA_URL+platform.ToString()+DATA_URL2+dataSizeX+"x"+dataSizeY+"/";
		}
	}	
}
