/*
 * Downloads a banner list for one platform and size, then each banner image in the list, and
 * applies the images to the given renderers in order. Activate starts the list request. Update
 * polls the single active WWW and parses the list when it completes. It then requests one image at
 * a time, tracked by urlId, and any WWW error stops the chain.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class OurGamesBanners : MonoBehaviour {
	private const string DATA_URL = "http://www.games.example/DataGames/";
	private const string DATA_BANNERS_FOLDER = "/Banners";
	private const string DATA_BANNERS_LIST = "/_banners.dat";
	public int dataSizeX=0;
	public int dataSizeY=0;
	public Platforms platform;

	private Renderer[] bannersRenders=null;
	private List<Texture> banners=new List<Texture>();
	private List<string> bannersPath=new List<string>();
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
					string imageName="";
					string link="";
					string status="";
					// The list is read as three-line records of image name, link and status, up to
					// 2000 records; an [END] status or an incomplete record stops parsing.
					for(int i=0;i<2000;i++){
						imageName=reader.ReadLine();
						if(imageName==null){break;}
						link=reader.ReadLine();
						if(link==null){break;}
						status=reader.ReadLine();
						if(status==null){break;}

						if(status=="[END]"){break;}
						//если стоит стус ОК то записываем баннер и его ссылку

						if(status=="[OK]"){
							bannersPath.Add(GetUrlFolder+imageName);
							bannersUrl.Add(link);
						}
					}

					//загружаем баннера
					if(bannersUrl.Count>0){
						load=true;
						// urlId points past the request in flight, so urlId - 1 is the index of
						// the finished image below.
						wwwData=new WWW(bannersPath[urlId++]);
					}
				}else{
					banners.Add(wwwData.texture);
					// Banners beyond the number of renderers are still kept in banners but are
					// applied to no renderer.
					if(urlId-1< bannersRenders.Length){
						bannersRenders[urlId-1].material.SetTexture("_MainTex",wwwData.texture);
					}
					

					if(urlId<bannersPath.Count){
						wwwData=new WWW(bannersPath[urlId++]);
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
			// For example, Android with size 512x256 yields DATA_URL followed by
			// Android/Banners512x256/_banners.dat.
			return DATA_URL+platform.ToString()+DATA_BANNERS_FOLDER+dataSizeX+"x"+dataSizeY+DATA_BANNERS_LIST;
		}
	}

	private string GetUrlFolder{
		get{
			return DATA_URL+platform.ToString()+DATA_BANNERS_FOLDER+dataSizeX+"x"+dataSizeY+"/";
		}
	}	
}
