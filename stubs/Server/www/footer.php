<html><body><p>footer</p></body></html>
