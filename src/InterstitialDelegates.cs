public delegate void ShowInterstitialDelegate();

public delegate void EnableBannerDelegate(bool isEnabled);
