<html><body><p>linestamp</p></body></html>
