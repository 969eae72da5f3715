/*
 * Start hides the Loading object and begins a coroutine. After LogoTime seconds (3 by default),
 * the coroutine shows Loading, initialises menu storage, requests an interstitial ad and starts
 * FBSocial's CheckConnectionAndProceed as a coroutine on this component. ShowMenu loads the Menu
 * scene.
 */
using UnityEngine;
using System.Collections;
using Sh.Generic;

namespace Jaltetec.Game{
    public class Splash : MonoBehaviour {
        public static Splash _splash;
        public GameObject Loading;
        public float LogoTime=3f;

        void Start()
        {
            _splash = this;
            Loading.SetActive(false);
            StartCoroutine(ShowLogo());
        }

        IEnumerator ShowLogo()
        {
            yield return new WaitForSeconds(LogoTime);
            Loading.SetActive(true);
            BinaryStorage._storage.InitMenuStorage();
            AdmobAds._ads.RequestInterstitial();
            StartCoroutine(FBSocial._fbSocial.CheckConnectionAndProceed());
        }

        public void ShowMenu()
        {
            Scene.LoadScene("Menu");
        }

    }
}
