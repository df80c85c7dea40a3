<html><body><p>icon</p></body></html>
