<?xml version="1.0" encoding="UTF-8"?>
<settings>
  <adenable>adon</adenable>
  <bannermode>nend</bannermode>
  <rectanglemode>nend</rectanglemode>
  <iconadmode>nend</iconadmode>
  <wallmode>appp</wallmode>
  <interstitialmode>nend</interstitialmode>
  <actadrate>0</actadrate>
  <actadpackage>com.app.supp.aaaaaa</actadpackage>
  <game>
    <reviewurl>http://127.0.0.1:8765/review</reviewurl>
    <toolpos>3.0</toolpos>
    <clearanima>off</clearanima>
    <fadetime>1,1.5</fadetime>
    <firstfadetime>1,1.5</firstfadetime>
  </game>
</settings>
