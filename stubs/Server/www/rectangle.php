<html><body><p>rectangle</p></body></html>
